// Stand-in for the COM objects that SSMS hands to an add-in (DTE, commands, command bars, windows).
// Their interfaces come from the served envdte/CommandBars packages and have hundreds of members; a
// stand-in object answers, through a transparent proxy, only the members that the add-ins call.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace SsmsStandIn
{
    /// <summary>
    /// The base of the COM stand-ins. A call through <see cref="Proxy"/> goes to the public member of the
    /// derived class that has the same name and number of parameters (a property "X" answers get_X and
    /// set_X), with an omitted optional argument (Type.Missing) given as null; a member that the class
    /// lacks throws <see cref="NotSupportedException"/>.
    /// </summary>
    public abstract class ComStandIn : RealProxy, IRemotingTypeInfo
    {
        private readonly Type[] m_interfaces;
        private object m_proxy;

        /// <summary>
        /// Creates a stand-in that can be cast to the given interfaces and to their bases.
        /// </summary>
        protected ComStandIn(params Type[] interfaces) : base(interfaces[0])
        {
            m_interfaces = interfaces;
        }

        /// <summary>
        /// Gets the object handed to the add-in.
        /// </summary>
        public object Proxy
        {
            get { return m_proxy ?? (m_proxy = GetTransparentProxy()); }
        }

        /// <summary>
        /// Gets or sets the type name of the proxy.
        /// </summary>
        string IRemotingTypeInfo.TypeName { get; set; }

        /// <summary>
        /// Tells whether the proxy can be cast to the type.
        /// </summary>
        bool IRemotingTypeInfo.CanCastTo(Type fromType, object o)
        {
            return fromType == typeof(object) || m_interfaces.Any(i => fromType.IsAssignableFrom(i));
        }

        /// <summary>
        /// Calls the member of this object that answers the proxy's member.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var called = (MethodInfo)call.MethodBase;
            var args = call.Args;
            try
            {
                MethodInfo target = called.DeclaringType == typeof(object)
                    ? called
                    : GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                        .FirstOrDefault(m => m.Name == called.Name && m.GetParameters().Length == args.Length);
                if (target == null)
                {
                    throw new NotSupportedException(string.Format("The SSMS stand-in does not provide {0}.{1}.", called.DeclaringType.Name, called.Name));
                }
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i] == Type.Missing)
                    {
                        args[i] = null;
                    }
                }
                var result = target.Invoke(this, args);
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException ex)
            {
                return new ReturnMessage(ex.InnerException, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
        }

        /// <summary>
        /// Gets the proxy of a stand-in, or null.
        /// </summary>
        protected static object ProxyOf(ComStandIn standIn)
        {
            return standIn == null ? null : standIn.Proxy;
        }

        /// <summary>
        /// Gets the stand-in behind a proxy, or null when the object is none.
        /// </summary>
        protected static T StandInOf<T>(object proxy) where T : ComStandIn
        {
            return proxy != null && RemotingServices.IsTransparentProxy(proxy) ? RemotingServices.GetRealProxy(proxy) as T : null;
        }
    }
}
