// Stand-in for the licence library SelsaRen.Activation (the maker's activation manager).
// It always answers "not activated": never registered, activated or evaluation, no trial days,
// no licences. No key is made or read, and nothing here lets a check pass.
using System;

namespace SelsaRen.Activation
{
    /// <summary>
    /// The state of the licence. The stand-in is always <see cref="NotActivated"/>.
    /// </summary>
    public enum ActivationState
    {
        /// <summary>No licence: the unlicensed edition.</summary>
        NotActivated,
        /// <summary>A trial in its evaluation period.</summary>
        Evaluation,
        /// <summary>A trial.</summary>
        Trial,
        /// <summary>A registered licence.</summary>
        Registered,
        /// <summary>An activated licence.</summary>
        Activated,
        /// <summary>The unlicensed community edition.</summary>
        UnlicensedCommunity
    }

    /// <summary>
    /// The licensed edition. The stand-in is always <see cref="None"/>.
    /// </summary>
    public enum ActivationVersion
    {
        /// <summary>No licensed edition.</summary>
        None,
        /// <summary>The AlneTor edition.</summary>
        AlneTor,
        /// <summary>The Professional edition.</summary>
        Professional
    }

    /// <summary>
    /// The activation manager of a product: its licence state and edition. Stand-in: not activated.
    /// </summary>
    public class ActivationManager
    {
        private static readonly ActivationManager s_instance = new ActivationManager();

        /// <summary>
        /// The activation manager of the running product.
        /// </summary>
        public static ActivationManager Instance(object productInfo)
        {
            return s_instance;
        }

        /// <summary>
        /// The licence state: always <see cref="ActivationState.NotActivated"/>.
        /// </summary>
        public ActivationState State
        {
            get { return ActivationState.NotActivated; }
        }

        /// <summary>
        /// The licensed edition: always <see cref="ActivationVersion.None"/>.
        /// </summary>
        public ActivationVersion Version
        {
            get { return ActivationVersion.None; }
        }

        /// <summary>
        /// The number of licences: none.
        /// </summary>
        public int NumberOfLicenses
        {
            get { return 0; }
        }
    }

    /// <summary>
    /// The activation manager of the 2017 add-ins. Stand-in: not activated.
    /// </summary>
    public class Diff2017ActivationManager : ActivationManager
    {
    }

    /// <summary>
    /// Holds the one activation manager of a product hosted in another program.
    /// </summary>
    public static class DllActivationManager<T> where T : ActivationManager, new()
    {
        private static readonly T s_instance = new T();

        /// <summary>
        /// The activation manager.
        /// </summary>
        public static T Instance
        {
            get { return s_instance; }
        }
    }
}
