/*
 * Holds one named setting as a string with a default. It offers integer, boolean and raw-string
 * views of that string, plus a one-element XML form that carries id and val attributes.
 */
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.Engine.Options
{
	internal class Option
	{
		protected string currentValue = "";
		private string name = "";
		private string defaultValue = "";

		public Option() { }

		internal Option(string aName, string aDefault)
		{
			init(aName, aDefault);
		}

		private void init(string aName, string aDefault)
		{
			name = aName;
			defaultValue = aDefault;
			Reset();
		}

		internal int AsInteger
		{
			get
			{
				try
				{
					// Text that is not a whole number, such as "abc" or an empty string, reads as
					// 0.
					return int.Parse(currentValue);
				}
				catch
				{
					return 0;
				}
			}
			set { currentValue = value.ToString(); }
		}

		internal bool AsBoolean
		{
			get
			{
				try
				{
					// Only the exact text "1" counts as true, so "true" and "0" both read as
					// false.
					return (currentValue == "1");
				}
				catch
				{
					return false;
				}
			}
			set { currentValue = (value == true) ? "1" : "0"; }
		}

		internal string AsString
		{
			get { return currentValue; }
			set { currentValue = value; }
		}

		[XmlAttribute]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		[XmlAttribute]
		public string Value
		{
			get { return currentValue; }
			set { currentValue = value; }
		}

		internal void Reset()
		{
			// Restores the constructor's default, and init also uses it to set the first value.
			currentValue = defaultValue;
		}

        public string AsXml
		{
			get
			{
				return string.Format("<Option id=\"{0}\" val=\"{1}\"/>",
                    Name, 
                    XmlHelper.XmlEncode(currentValue));
			}

			set
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;

				// Malformed XML makes LoadXml throw. An element whose id differs from Name is
				// ignored and the current value stays.
				doc.LoadXml(value);

				if (Name == doc.DocumentElement.GetAttribute("id"))
					currentValue = doc.DocumentElement.GetAttribute("val");
			}
		}

        public static implicit operator string(Option option)
        {
            return option.Value;
        }
	}
}
