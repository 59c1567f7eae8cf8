/*
 * Holds one summary line of a synchronization script, together with the top-level object and
 * optional sub-object it concerns and the ordering keys used to sort it. The top order comes from
 * the object's Order or from an explicit value. The sub order is drawn from a static counter
 * shared by every instance, so it reflects creation sequence across all summaries until
 * ClearCounter resets it. Category and QualifiedName are computed on first read and then cached.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.Engine.Comments
{
    public class Summary
    {
        /// <summary>
        /// Takes the top order from topObject.Order and the sub order from the shared counter,
        /// advancing that counter. With a null topObject the Database defaults for class and name
        /// stay and TopOrder remains 0. With a null subObject SubOrder stays 0 and the counter is
        /// left untouched.
        /// </summary>
        public Summary(string caption, ScriptActionType action, SqlObject topObject, SqlSubObject subObject)
        {
            this.caption = caption;
            this.action = action;
            if (null != topObject)
            {
                this.topObject = topObject;
                this.topOrder = topObject.Order;
                this.topClassName = topObject.ObjectClassName;
                this.topName = topObject.Name;
                objOrderCounter++;
            }
            if (null != subObject)
            {
                this.subObject = subObject;
                // The summary takes the counter's current value before the increment: if the
                // counter is 4, this summary gets 4 and the next one built with a sub-object gets
                // 5.
                this.subOrder = subOrderCounter;
                this.subClassName = subObject.ObjectClassName;
                this.subName = subObject.Name;
                subOrderCounter++;
            }
        }

        /// <summary>
        /// Leaves ActionType at its default and fixes Category at construction instead of letting
        /// the getter compute it.
        /// </summary>
        public Summary(string caption, string category, SqlObject topObject, SqlSubObject subObject)
        {
            this.caption = caption;
            if (null != topObject)
            {
                this.topObject = topObject;
                this.topOrder = topObject.Order;
                this.topClassName = topObject.ObjectClassName;
                this.topName = topObject.Name;
                objOrderCounter++;
            }
            if (null != subObject)
            {
                this.subObject = subObject;
                this.subOrder = subOrderCounter;
                this.subClassName = subObject.ObjectClassName;
                this.subName = subObject.Name;
                subOrderCounter++;
            }
            // Category becomes the given text, a space, and the sub-object class name, or the top
            // class name when there is no sub-object, both as returned by the property getters, so
            // this must run after the fields above are set. For example, category "Create" with a
            // sub class read as "column" gives "Create column".
            this.category = string.Format(System.Globalization.CultureInfo.InvariantCulture
                , "{0} {1}"
                , category
                , (!string.IsNullOrEmpty(SubClassName) ? SubClassName : (!string.IsNullOrEmpty(TopClassName) ? TopClassName : "")));

        }

        /// <summary>
        /// Like the first constructor but with no sub-object, so SubOrder stays 0 and the shared
        /// counter is not advanced.
        /// </summary>
        public Summary(string caption, ScriptActionType action, SqlObject topObject)
        {
            this.caption = caption;
            this.action = action;
            if (null != topObject)
            {
                this.topObject = topObject;
                this.topOrder = topObject.Order;
                this.topClassName = topObject.ObjectClassName;
                this.topName = topObject.Name;
                objOrderCounter++;
            }
        }
        /// <summary>
        /// The caller-supplied order replaces topObject.Order; SummaryCollection passes values from
        /// GetObjectOrder here, and these can be negative for drop-like actions.
        /// </summary>
        public Summary(long order, string caption, ScriptActionType action, SqlObject topObject, SqlSubObject subObject)
        {
            this.caption = caption;
            this.action = action;
            if (null != topObject)
            {
                this.topObject = topObject;
                this.topOrder = order;
                this.topClassName = topObject.ObjectClassName;
                this.topName = topObject.Name;
                objOrderCounter++;
            }
            if (null != subObject)
            {
                this.subObject = subObject;
                this.subOrder = subOrderCounter;
                this.subClassName = subObject.ObjectClassName;
                this.subName = subObject.Name;
                subOrderCounter++;
            }
        }
        /// <summary>
        /// Top-object-only form of the explicit-order constructor.
        /// </summary>
        public Summary(long order, string caption, ScriptActionType action, SqlObject topObject)
        {
            this.caption = caption;
            this.action = action;
            if (null != topObject)
            {
                this.topObject = topObject;
                this.topOrder = order;
                this.topClassName = topObject.ObjectClassName;
                this.topName = topObject.Name;
                objOrderCounter++;
            }
        }

        /// <summary>
        /// Both counters are static and shared by every Summary, so this restarts sub-order
        /// numbering at 0 for all summaries created afterwards.
        /// </summary>
        public static void ClearCounter()
        {
            objOrderCounter = 0;
            subOrderCounter = 0;
        }

        /// <summary>
        /// Assigns the next shared counter value and advances the counter. SummaryCollection calls
        /// this right after construction, so a summary built with a sub-object uses two values:
        /// with the counter at 4, the constructor sets 4, this call replaces it with 5, and the
        /// counter ends at 6.
        /// </summary>
        public void UpdateSubOrder()
        {
            this.subOrder = subOrderCounter;
            subOrderCounter++;
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }
        public ScriptActionType ActionType
        {
            get { return action; }
            set { action = value; }
        }
        public SqlObject TopObject
        {
            get { return topObject; }
            set { topObject = value; }
        }
        public long TopOrder
        {
            get { return topOrder; }
            set { topOrder = value; }
        }
        public string TopName
        {
            get { return topName; }
            set { topName = value; }
        }
        public string TopClassName
        {
            // The stored class name passes through SqlHelper.GetObjectNameLowercase on every read,
            // while the setter stores the raw value.
            get { return SqlHelper.GetObjectNameLowercase(topClassName); }
            set { topClassName = value; }
        }

        public SqlSubObject SubObject
        {
            get { return subObject; }
            set { subObject = value; }
        }
        public int SubOrder
        {
            get { return subOrder; }
            set { subOrder = value; }
        }
        public string SubName
        {
            get { return subName; }
            set { subName = value; }
        }
        public string SubClassName
        {
            get { return SqlHelper.GetObjectNameLowercase(subClassName); }
            set { subClassName = value; }
        }

        public int CategoryId
        {
            get { return categoryId; }
            set { this.categoryId = value; }
        }

        public int ObjectId
        {
            get { return objectId; }
            set { this.objectId = value; }
        }
        public string Category
        {
            get
            {
                // The value is built on first read while the field is empty and then cached, so
                // later changes to ActionType or the class names do not alter it; a category given
                // to the constructor is returned as is.
                if (string.IsNullOrEmpty(category))
                    switch (ActionType)
                    {
                        // Permission actions use a localized format, filled with the sub class
                        // name or, failing that, the top class name.
                        case ScriptActionType.AddPermissions: 
                            category = string.Format(System.Globalization.CultureInfo.InvariantCulture
                                , Properties.GuiStrings.SummaryAddPermissionsFor
                                , !string.IsNullOrEmpty(SubClassName) ? SubClassName : (!string.IsNullOrEmpty(TopClassName) ? TopClassName : ""));
                            break;
                        case ScriptActionType.DropPermissions:
                            category = string.Format(System.Globalization.CultureInfo.InvariantCulture
                                , Properties.GuiStrings.SummaryDropPermissionsFor
                                , !string.IsNullOrEmpty(SubClassName) ? SubClassName : (!string.IsNullOrEmpty(TopClassName) ? TopClassName : ""));
                            break;
                        case ScriptActionType.AddRoleMembers:
                            category = Properties.GuiStrings.SummaryAddRoleMembers;
                            break;
                        case ScriptActionType.DropRoleMembers:
                            category = Properties.GuiStrings.SummaryDropRoleMembers;
                            break;
                        case ScriptActionType.AlterAuthorization:
                            category = Properties.GuiStrings.SummaryAlterAuthorization;
                            break;
                        case ScriptActionType.ChangeCHECKState:
                            category = Properties.GuiStrings.SummaryChangeCHECKState;
                            break;
                        // Any other action, ChangeNOCHECKState included, gives the enum name, a
                        // space and the class name; for example, a Drop of a sub-object whose
                        // class reads as "index" gives "Drop index".
                        default:
                            category = string.Format(System.Globalization.CultureInfo.InvariantCulture
                                , "{0} {1}"
                                , ActionType
                                , (!string.IsNullOrEmpty(SubClassName) ? SubClassName : (!string.IsNullOrEmpty(TopClassName) ? TopClassName : "")));
                            break;
                    }
                return category;
            }
        }
        public string QualifiedName
        {
            get
            {
                // Without a top object the name is an empty string and nothing is cached.
                if (null == topObject)
                    return "";
                // Cached on first read, so assigning a different TopObject later does not refresh
                // it.
                if (null == qualifiedName)
                    qualifiedName = topObject.QualifiedName;
                return qualifiedName;
            }
        }

        public override string ToString()
        {
            // Produces the caption, the top order and the sub order, for example "Create
            // table:5-0".
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}:{1}-{2}", Caption, TopOrder, SubOrder);
        }
        // Fields
#pragma warning disable 414
        static int objOrderCounter = 0;
#pragma warning restore 414
        /// <summary>
        /// Static, so numbering runs across every instance until ClearCounter; the constructors
        /// that take a sub-object and UpdateSubOrder both read it.
        /// </summary>
        static int subOrderCounter = 0;

        ScriptActionType action;
        SqlObject topObject;
        long topOrder;
        SqlSubObject subObject;
        int subOrder;
        string qualifiedName;

        string caption = "";
        /// <summary>
        /// These defaults apply when no top object is given, so the summary then names the database
        /// as its top object.
        /// </summary>
        string topClassName = "Database";
        string topName = "Database";

        string subName = "";
        string subClassName = "";
        /// <summary>
        /// An empty value means not yet computed; the Category getter fills it on first read.
        /// </summary>
        string category = "";

        int categoryId = 0;
        int objectId = 0;
    }
}
