namespace SelsaRen.Diff.Shared.Engine.Options
{
    /// <summary>
    /// Defines processing script options
    /// </summary>
    public class ProcessingScript : OptionGroup
    {
        /// <summary>
        /// The name of the option group
        /// </summary>
        private string m_name;
        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessingScript" /> class
        /// </summary>
        /// <param name="name">The name.</param>
        internal ProcessingScript(string name)
        {
            // The option keys created here must match the strings used by the property accessors;
            // the script text is stored under "ProcessingScript" although its property is named
            // Script.
            CreateIntegerOption("ProcessingScriptType", (int)ProcessingType.None);
            CreateStringOption("ProcessingFile", string.Empty);
            CreateStringOption("ProcessingScript", string.Empty);
            // The name is kept in a field rather than as an option, so it is not part of the
            // stored option values and cannot be changed after construction.
            m_name = name;
        }

        #endregion Constructors 

        #region Properties (4) 

        /// <summary>
        /// Gets or sets the type of the processing script.
        /// </summary>
        /// <value>The type of the processing script.</value>
        public ProcessingType ProcessingScriptType
        {
            get
            {
                // The stored integer is cast back without range checking, so a value outside
                // ProcessingType comes back as an undefined enum value.
                return (ProcessingType)
                    this.GetOptionAsInteger("ProcessingScriptType");
            }
            set
            {
                this.GetOption("ProcessingScriptType").AsInteger = (int)value;
            }
        }
        /// <summary>
        /// Gets or sets the processing file.
        /// </summary>
        /// <value>The processing file.</value>
        public string ProcessingFile
        {
            get
            {
                return this.GetOptionAsString("ProcessingFile");
            }
            set
            {
                this.GetOption("ProcessingFile").AsString = value;
            }
        }
        /// <summary>
        /// Gets or sets the processing script file.
        /// </summary>
        /// <value>The processing script file.</value>
        public string Script
        {
            get
            {
                return this.GetOptionAsString("ProcessingScript");
            }
            set
            {
                this.GetOption("ProcessingScript").AsString = value;
            }
        }
        /// <summary>
        /// Gets the name of the option group.
        /// </summary>
        /// <value>The name of the option group.</value>
        public override string Name
        {
            get
            {
                // Returns the name given to the constructor; several groups of this type can
                // coexist under different names.
                return m_name;
            }
        }
        #endregion Properties 
    }
}
