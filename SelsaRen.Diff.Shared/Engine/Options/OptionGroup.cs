/*
 * Defines typed option wrappers and a named collection of options that supports lookup by name,
 * typed get and set, reset to defaults and round-tripping to XML. Options live in a Hashtable
 * keyed by name: creating an option registers it, and all later access goes through GetOption,
 * which throws for unknown names. BooleanOption and IntegerOption store their values as the same
 * strings the base Option uses, "1"/"0" and decimal text, so the string-based XML reader restores
 * them without type information. OptionsCommonGeneral keeps the created wrappers in fields for
 * direct typed access.
 */
using System.Collections;
using System.Text;
using System.Xml;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.Engine.Options
{
	internal class BooleanOption : Option
	{
		internal BooleanOption(string aName, bool aDefault) : base(aName, (aDefault) ? "1" : "0") { }

		[System.Xml.Serialization.XmlAttribute]
		public bool Value
		{
			get { return (currentValue == "1"); }
			set { currentValue = (value) ? "1" : "0"; }
		}

        public static implicit operator bool(BooleanOption option)
        {
            return option.Value;
        }
	}

	internal class IntegerOption : Option
	{
		internal IntegerOption(string aName, int aDefault) : base(aName, aDefault.ToString()) { }

		[System.Xml.Serialization.XmlAttribute]
		public int Value
		{
			// Stored text that cannot be parsed reads as 0, as in the base AsInteger.
			get { try { return int.Parse(currentValue); } catch { return 0; } }
			set { currentValue = value.ToString(); }
		}

        public static implicit operator int(IntegerOption option)
        {
            return option.Value;
        }
	}

	public class OptionGroup
	{
		/// <summary>
		/// Keys are option names. Hashtable enumeration follows no fixed order, so the order of
		/// options in the XML output is not the order in which they were created.
		/// </summary>
		public Hashtable OptionsList = new Hashtable();
		public OptionGroup() { }

		internal BooleanOption CreateBooleanOption(string name, bool defaultValue)
		{
			BooleanOption option = new BooleanOption(name, defaultValue);

			// Hashtable.Add throws for a name that is already present, so each option name can be
			// created only once per group.
			OptionsList.Add(name, option);
			return option;
		}

		internal IntegerOption CreateIntegerOption(string name, int defaultValue)
		{
			IntegerOption option = new IntegerOption(name, defaultValue);

			OptionsList.Add(name, option);
			return option;
		}

		internal Option CreateStringOption(string name, string defaultValue)
		{
			Option option = new Option(name, defaultValue);

			OptionsList.Add(name, option);
			return option;
		}

		internal void Clear()
		{
			OptionsList.Clear();
		}

		public bool OptionExists(string optionName)
		{
			return OptionsList.ContainsKey(optionName);
		}

		internal Option GetOption(string optionName)
		{
			// Unknown names throw DiffApplicationException instead of returning null.
			if (!OptionExists(optionName))
				throw new DiffApplicationException(string.Format(Properties.strings.OptionDoesNotExist, optionName));

			return (Option)OptionsList[optionName];
		}

		public void SetOption(string optionName, string optval)
		{
			// Stores the text unchanged, so a boolean option set this way must receive "1" to read
			// as true.
			GetOption(optionName).AsString = optval;
		}

		public void SetOption(string optionName, bool optval)
		{
			GetOption(optionName).AsBoolean = optval;
		}

		public void SetOption(string optionName, int optval)
		{
			GetOption(optionName).AsInteger = optval;
		}

		public string GetOptionAsString(string optionName)
		{
			return GetOption(optionName).AsString;
		}

		public bool GetOptionAsBoolean(string optionName)
		{
			return GetOption(optionName).AsBoolean;
		}

		public int GetOptionAsInteger(string optionName)
		{
			return GetOption(optionName).AsInteger;
		}

		public void SetDefaults()
		{
			foreach (Option aOption in OptionsList.Values)
			{
				aOption.Reset();
			}
		}

		public string AsXml
		{
			get
			{
				StringBuilder options = new StringBuilder("");
				// The element name comes from Name and the id from the runtime type. For example,
				// a PackageOptions instance, which does not override Name, writes <OptionGroup
				// id="PackageOptions">.
				options.AppendFormat("\t<{0} id=\"{1}\">\r\n", Name, GetType().Name);
				foreach (Option opt in OptionsList.Values)
				{
					options.AppendFormat("\t\t{0}\r\n", opt.AsXml);
				}
				options.AppendFormat("\t</{0}>\r\n", Name);
				return options.ToString();
			}

			set
			{
				if (string.IsNullOrEmpty(value))
					return;

				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;

				doc.LoadXml(value);

				// Two shapes are accepted. One is the group element itself as root, whose id is
				// not checked. The other is a wrapper root whose direct children named Name are
				// read, but only when their id matches this runtime type name.
				if (doc.DocumentElement.Name == Name)
				{
					foreach (XmlElement Element in doc.DocumentElement.ChildNodes)
					{
						// Ids that match no option are skipped, so XML naming options this group
						// lacks still loads without error.
						if (OptionExists(Element.GetAttribute("id")))
							SetOption(Element.GetAttribute("id"), Element.GetAttribute("val"));
					}
				}
				else
				{
					XmlNodeList elements = doc.DocumentElement.SelectNodes("./" + Name);

					foreach (XmlElement Element in elements)
					{
						string elementName = Element.GetAttribute("id");
						if (elementName.Equals(GetType().Name))
						{
							foreach (XmlElement innerElmnt in Element.ChildNodes)
							{
								if (OptionExists(innerElmnt.GetAttribute("id")))
								{
									SetOption(innerElmnt.GetAttribute("id"), innerElmnt.GetAttribute("val"));
								}
							}
						}
					}
				}
			}
		}

		public virtual string Name
		{
			get { return "OptionGroup"; }
		}
	}

	public class OptionsCommonGeneral : OptionGroup
	{
		/// <summary>
		/// The wrappers are kept so the properties below can read and write them directly, without
		/// a name lookup.
		/// </summary>
		private BooleanOption IncludeErrorOption;
		private BooleanOption AutoCompareOption;
		private BooleanOption ShowSystemDatabaseOption;
		private BooleanOption IgnoreOptionsOption;
		private BooleanOption TreatListAsExcludeOption;
		private BooleanOption TreatFilterAsExcludeOption;
		private BooleanOption TreatSyncListAsExcludeOption;

        public OptionsCommonGeneral()
        {
			IncludeErrorOption = CreateBooleanOption("IncludeError", true);
			AutoCompareOption = CreateBooleanOption("AutoCompare", false);
			IgnoreOptionsOption = CreateBooleanOption("IgnoreOptions", false);
			TreatListAsExcludeOption = CreateBooleanOption("TreatListAsExclude", false);
			TreatFilterAsExcludeOption = CreateBooleanOption("TreatFilterAsExclude", false);
			TreatSyncListAsExcludeOption = CreateBooleanOption("TreatSyncListAsExclude", false);
			ShowSystemDatabaseOption = CreateBooleanOption("ShowSystemDatabase", true);
        }

		public bool IncludeError
		{
			get { return IncludeErrorOption.Value; }
			set { IncludeErrorOption.Value = value; }
		}

		public bool AutoCompare
		{
			get { return AutoCompareOption.Value; }
			set { AutoCompareOption.Value = value; }
		}

		public bool ShowSystemDatabase
		{
			get { return ShowSystemDatabaseOption.Value; }
			set { ShowSystemDatabaseOption.Value = value; }
		}
		
		public bool IgnoreOptions
		{
			get { return IgnoreOptionsOption.Value; }
			set { IgnoreOptionsOption.Value = value; }
		}

		public bool TreatListAsExclude
		{
			get { return TreatListAsExcludeOption.Value; }
			set { TreatListAsExcludeOption.Value = value; }
		}

		public bool TreatFilterAsExclude
		{
			get { return TreatFilterAsExcludeOption.Value; }
			set { TreatFilterAsExcludeOption.Value = value; }
		}

		public bool TreatSyncListAsExclude
		{
			get { return TreatSyncListAsExcludeOption.Value; }
			set { TreatSyncListAsExcludeOption.Value = value; }
		}
	}
}
