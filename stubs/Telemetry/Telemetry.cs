// Stand-in for the maker's usage telemetry (SelsaRen.Common.ReactiveTelemetry). The real one sends
// feature use to the maker's servers; this one takes the same calls and sends nothing.
using System.Collections.Generic;

namespace SelsaRen.Common.ReactiveTelemetry
{
    /// <summary>
    /// The options that say whether telemetry is on.
    /// </summary>
    public interface ITelemetryOptions
    {
        /// <summary>True when the user allows telemetry.</summary>
        bool TelemetryOn { get; set; }
    }

    /// <summary>
    /// Usage telemetry: the features the user opens, clicks and changes. Stand-in: nothing is sent.
    /// </summary>
    public class Telemetry
    {
        private static readonly Telemetry s_instance = new Telemetry();

        /// <summary>The one telemetry of the application.</summary>
        public static Telemetry Instance
        {
            get { return s_instance; }
        }

        /// <summary>The kind of user ("Trial", "Registered") given at initialization.</summary>
        public string UserKind { get; private set; }

        /// <summary>The options that say whether telemetry is on.</summary>
        public ITelemetryOptions Options { get; private set; }

        /// <summary>True between <see cref="Start"/> and <see cref="Stop"/>.</summary>
        public bool IsStarted { get; private set; }

        /// <summary>Sets the kind of user and the options.</summary>
        public void Initialize(string userKind, ITelemetryOptions options)
        {
            UserKind = userKind;
            Options = options;
        }

        /// <summary>Starts a session (from the command line or the GUI).</summary>
        public void Start(bool isCli)
        {
            IsStarted = true;
        }

        /// <summary>Ends the session.</summary>
        public void Stop()
        {
            IsStarted = false;
        }

        /// <summary>A configuration value that was used.</summary>
        public void Config(string category, string name, Dictionary<string, string> data = null)
        {
        }

        /// <summary>A feature that was clicked.</summary>
        public void FeatureClick(string category, string name, Dictionary<string, string> data = null)
        {
        }

        /// <summary>A feature whose value changed.</summary>
        public void FeatureChange(string category, string name, string oldValue, string newValue)
        {
        }

        /// <summary>A feature whose value changed, with more data.</summary>
        public void FeatureChange(string category, string name, string oldValue, string newValue, Dictionary<string, string> data)
        {
        }

        /// <summary>A feature that was entered.</summary>
        public void FeatureEnter(string category, string name, Dictionary<string, string> data)
        {
        }
    }
}

namespace SelsaRen.Common.ReactiveTelemetry
{
    /// <summary>
    /// Measures the use of a feature from its creation to its disposal. Stand-in: nothing is sent.
    /// </summary>
    public sealed class FeatureSensor : System.IDisposable
    {
        private readonly Dictionary<string, string> m_data = new Dictionary<string, string>();

        /// <summary>Starts measuring a feature, with values that describe its use.</summary>
        public FeatureSensor(string category, string name, Dictionary<string, string> data = null)
        {
            Category = category;
            Name = name;
            AddData(data);
        }

        /// <summary>The category of the feature.</summary>
        public string Category { get; private set; }

        /// <summary>The name of the feature.</summary>
        public string Name { get; private set; }

        /// <summary>Adds values that describe the use.</summary>
        public void AddData(Dictionary<string, string> data)
        {
            if (data == null)
            {
                return;
            }
            foreach (KeyValuePair<string, string> item in data)
            {
                m_data[item.Key] = item.Value;
            }
        }

        /// <summary>Ends the measuring.</summary>
        public void Dispose()
        {
        }
    }
}
