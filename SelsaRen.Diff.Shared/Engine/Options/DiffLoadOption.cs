/*
 * Adapts an OptionGroup to the LoadOption interface by keeping one boolean option per SqlObjClass,
 * keyed by the enum value's ToString text. A class that has no option reads as false, and writing
 * to it creates the option, so the group can start empty. The bulk operations send every
 * SqlObjClass value except Unknown through the indexer. XML persistence is handed entirely to the
 * wrapped group.
 */
using System;

using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Options
{
    public class DiffLoadOption : LoadOption
    {
        private OptionGroup optionGroup;

        public DiffLoadOption(OptionGroup optionGroup)
        {
            this.optionGroup = optionGroup;
        }

        /// <summary>
        /// Creates the option checked. The group's Hashtable rejects a key that already exists, so
        /// adding the same class twice throws.
        /// </summary>
        public override void Add(SqlObjClass objectClass)
        {
            optionGroup.CreateBooleanOption(objectClass.ToString(), true);
        }

        public override void Add(SqlObjClass objectClass, bool initialValue)
        {
            optionGroup.CreateBooleanOption(objectClass.ToString(), initialValue);
        }

        public override void Remove(SqlObjClass objectClass)
        {
            // not required
        }

        public override void Clear()
        {
            optionGroup.Clear();
        }

        public override bool this[SqlObjClass objectClass]
        {
            get
            {
                // A class that was never added reads as unchecked instead of making
                // GetOptionAsBoolean throw.
                if (!optionGroup.OptionExists(objectClass.ToString()))
                    return false;

                return optionGroup.GetOptionAsBoolean(objectClass.ToString());
            }

            set
            {
                if (!optionGroup.OptionExists(objectClass.ToString()))
                {
                    // SetOption would throw for a missing name, so the first write creates the
                    // option with the written value instead.
                    Add(objectClass, value);
                    return;
                }

                optionGroup.SetOption(objectClass.ToString(), value);
            }
        }

        public override void CopyTo(LoadOption destination)
        {
            // Clearing first lets the Add calls below run without hitting duplicate keys in the
            // destination.
            destination.Clear();

            foreach (SqlObjClass objClass in Enum.GetValues(typeof(SqlObjClass)))
            {
                if (objClass == SqlObjClass.Unknown)
                    continue;

                destination.Add(objClass, this[objClass]);
            }
        }

        public override void CopyFrom(LoadOption destination)
        {
            foreach (SqlObjClass objClass in Enum.GetValues(typeof(SqlObjClass)))
            {
                if (objClass == SqlObjClass.Unknown)
                    continue;

                // Goes through this indexer's setter, so any class missing here is created from
                // the given set's value.
                this[objClass] = destination[objClass];
            }
        }

        public override void CheckAll()
        {
            foreach (SqlObjClass objClass in Enum.GetValues(typeof(SqlObjClass)))
            {
                if (objClass == SqlObjClass.Unknown)
                    continue;

                this[objClass] = true;
            }
        }

        public override void UncheckAll()
        {
            foreach (SqlObjClass objClass in Enum.GetValues(typeof(SqlObjClass)))
            {
                if (objClass == SqlObjClass.Unknown)
                    continue;

                this[objClass] = false;
            }
        }

        public override string AsXml
        {
            get { return optionGroup.AsXml; }

            set
            {
                // Null or empty XML leaves the current options as they are.
                if (string.IsNullOrEmpty(value))
                    return;
                optionGroup.AsXml = value;
            }
        }
    }
}
