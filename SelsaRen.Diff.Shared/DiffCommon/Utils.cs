/*
 * Static extension helpers. They read enum labels from DescriptionAttribute, turn an enum type
 * into value/label pairs, and get member names from lambda expressions so WinForms data bindings
 * can be declared without string literals. Other helpers walk a control tree recursively and build
 * DevExpress SuperToolTip objects. GetName overloads all end in the non-generic
 * GetName(Expression), which AddBinding uses for both sides of a binding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Linq.Expressions;
using DevExpress.Utils;

namespace SelsaRen.Diff.Shared.DiffCommon
{
    public static class Utils
    {
        /// <summary>
        /// "hh" is the 12-hour clock with no AM/PM marker, so 14:05:09 gives the time part
        /// "02-05-09".
        /// </summary>
        internal static string GetFormattedDateTimeStamp => DateTime.Now.ToString("yyyyMMdd_hh-mm-ss") ?? "";

        /// <summary>
        /// T is unconstrained, so a non-enum value is rejected only at run time. A value with no
        /// matching member, such as an undefined number, has ToString "5", GetMember finds nothing,
        /// and "5" is returned. ActionTypes.New returns "Compare this".
        /// </summary>
        public static string GetDescription<T>(this T enumerationValue)
        {
            Type type = enumerationValue.GetType();
            if (!type.IsEnum)
            {
                throw new ArgumentException("enumerationValue must be of Enum type", "enumerationValue");
            }

            //Tries to find a DescriptionAttribute for a potential friendly name  
            //for the enum  
            MemberInfo[] memberInfo = type.GetMember(enumerationValue.ToString());
            if (memberInfo.Length > 0)
            {
                object[] attrs = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attrs.Length > 0)
                {
                    //Pull out the description value  
                    return ((DescriptionAttribute)attrs[0]).Description;
                }
            }
            //If we have no description attribute, just return the ToString of the enum  
            return enumerationValue.ToString();
        }

        public static IList ToList(this Type type)
        {
            // Enum.GetValues also throws when type is not an enum.
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            ArrayList list = new ArrayList();
            Array enumValues = Enum.GetValues(type);

            foreach (Enum value in enumValues)
            {
                // For example, typeof(ActionTypes) gives pairs (New, "Compare this"), (Edit,
                // "Parameters for this") and (Open, "Open"). Calling GetDescription through Enum
                // still works because it uses the value's runtime type.
                list.Add(new KeyValuePair<Enum, string>(value, value.GetDescription()));
            }

            return list;
        }

        public static List<string> GetDescriptionCollection(this Array enumValues)
        {
            List<string> descriptions = new List<string>();
            // Each element is passed as object, so GetDescription uses its runtime type and throws
            // for any element that is not an enum value.
            foreach (var val in enumValues)
                descriptions.Add(val.GetDescription());
            return descriptions;
        }

        /// <summary>
        /// Adds binding with original property (same as DataSource.PropertyName = Control.PropertyName in VS .Net designer)
        /// </summary>
        public static void AddBinding<T, D>(this T control, Expression<Func<T, object>> controlProperty, D dataSource, Expression<Func<D, object>> sourceProperty)
            where T : Control
        {
            // Both property names come from the lambdas; for example, c => c.Text and s => s.Name
            // bind "Text" to "Name". Formatting is off, and the source is updated on every control
            // property change.
            control.DataBindings.Add(Utils.GetName<T>(controlProperty), dataSource, Utils.GetName<D>(sourceProperty), false, DataSourceUpdateMode.OnPropertyChanged);
        }

        #region GetName

        public static string GetName<T>(Expression<Action<T>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            return GetName(expression.Body);
        }

        public static string GetName<T>(Expression<Func<T, object>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            return GetName(expression.Body);
        }

        public static string GetName<T>(this T instance, Expression<Action<T>> expression)
        {
            return GetName<T>(expression);
        }

        public static string GetName<T>(this T instance, Expression<Func<T, object>> expression)
        {
            return GetName<T>(expression);
        }

        /// <summary>
        /// The lambda itself is passed in, so the LambdaExpression branch below unwraps it.
        /// </summary>
        public static string GetName<T, TResult>(this T instance, Expression<Func<T, TResult>> expression)
        {
            return GetName(expression);
        }

        /// <summary>
        /// Only the outermost member is named: x =&gt; x.A.B gives "B", and x =&gt; x.Load() gives
        /// "Load". Under Func&lt;T, object&gt;, a value-type property is wrapped in a conversion
        /// node, so x =&gt; x.Count reaches the unary branch and still gives "Count". Any other
        /// shape throws ArgumentException.
        /// </summary>
        public static string GetName(Expression expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            if (expression is LambdaExpression)
            {
                return GetName((expression as LambdaExpression).Body);
            }
            else if (expression is MemberExpression)
            {
                var memberExpression = (MemberExpression)expression;
                return memberExpression.Member.Name;
            }
            else if (expression is MethodCallExpression)
            {
                var methodExpression = (MethodCallExpression)expression;
                return methodExpression.Method.Name;
            }
            else if (expression is UnaryExpression)
            {
                var unaryExpression = (UnaryExpression)expression;
                return GetName(unaryExpression);
            }

            throw new ArgumentException("Invalid expression");
        }

        private static string GetName(UnaryExpression unaryExpression)
        {
            if (unaryExpression.Operand is MethodCallExpression)
            {
                var methodExpression = (MethodCallExpression)unaryExpression.Operand;
                return methodExpression.Method.Name;
            }

            // An operand that is neither a method call nor a member access makes this cast throw
            // InvalidCastException.
            return ((MemberExpression)unaryExpression.Operand).Member.Name;
        }
        #endregion

        /// <summary>
        /// Gets all children controls for passed control by recursion
        /// </summary>
        public static IEnumerable<T> GetAllChildControls<T>(Control ctrl) where T : Control
        {
            // Depth-first, with each matching control yielded before its own descendants.
            // Non-matching controls are still searched, and ctrl itself is never returned. Results
            // are produced lazily as the caller enumerates.
            foreach (Control c in ctrl.Controls)
            {
                if (c is T)
                {
                    yield return c as T;
                }

                foreach (T c2 in GetAllChildControls<T>(c))
                {
                    yield return c2;
                }
            }
        }

        /// <summary>
        /// Returns SuperToolTip object with formatted text, uses "\n" for new line
        /// </summary>
        public static SuperToolTip CreateSuperTooltip(string text)
        {
            var s = new SuperToolTip();
            var i = new ToolTipItem();
            i.Text = text;
            s.Items.Add(i);
            return s;
        }

        /// <summary>
        /// Returns SuperToolTip object with formatted text, uses "\n" for new line
        /// </summary>
        public static SuperToolTip CreateSuperTooltip(string text, params string[] param)
        {
            // The text follows string.Format rules: literal braces must be doubled, and a
            // placeholder with no matching argument throws FormatException.
            return CreateSuperTooltip(string.Format(text, param));
        }

        /// <summary>
        /// Returns SuperToolTip object with compound title and text
        /// </summary>
        public static SuperToolTip CreateSuperTipWithCaption(string caption, string tooltipText)
        {
            var sTooltip = new SuperToolTip();
            var title = new ToolTipTitleItem();
            var text = new ToolTipItem();

            title.Text = caption;
            text.Text = tooltipText;
            // The title is added first so it is shown above the body text.
            sTooltip.Items.Add(title);
            sTooltip.Items.Add(text);
            return sTooltip;
        }
    }
}
