/*
 * Keeps a vertical stack of DbObjectType rows, one for each supported SQL object type, inside a
 * panel that fills the control. Assigning SupportedObjectTypes rebuilds all the rows and then
 * makes every supported type current. Assigning CurrentObjectTypes only shows or hides the rows
 * that already exist. The change handler given through CheckedChanged is stored and handed both to
 * existing rows and to rows created by later rebuilds. BitwiseSet sums the type values of the rows
 * that are checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.UI.Controls.Compare
{
    internal class DbObjectTypeGroup : UserControl
    {
        #region Fields
        private SqlObjClass[] m_supportedObjectTypes;
        private SqlObjClass[] m_currentObjectTypes;
        /// <summary>
        /// Keyed by object type. Dictionary.Add throws on a duplicate key, so SupportedObjectTypes
        /// must not repeat a type.
        /// </summary>
        private Dictionary<SqlObjClass, IObjectType> m_objectTypeControls;

        /// <summary>
        /// Kept here so that rows created by a later InitControls receive the same handler.
        /// </summary>
        private EventHandler m_checkedChanged;
        private IContainer components;
        private Panel gbxAll;
        #endregion

        #region Properties

        /// <summary>
        /// Write-only. Each assignment replaces the previous handler on every row; it does not add
        /// to it. Only rows that really are DbObjectType receive the handler.
        /// </summary>
        public EventHandler CheckedChanged
        {
            set
            {
                m_checkedChanged = value;

                foreach (IObjectType objType in m_objectTypeControls.Values)
                {
                    DbObjectType temp = objType as DbObjectType;

                    if (temp != null)
                        temp.CheckedChanged = m_checkedChanged;
                }
            }
        }

        public SqlObjClass[] CurrentObjectTypes
        {
            get { return m_currentObjectTypes; }
            // Redraws only when the new array differs element by element from the stored one. A
            // change of order alone still counts as different.
            set
            {
                if (!ObjectTypeCollectionsIsEqual(m_currentObjectTypes, value))
                {
                    m_currentObjectTypes = value;
                    UpdateInterface();
                }
            }
        }

        public SqlObjClass[] SupportedObjectTypes
        {
            get { return m_supportedObjectTypes; }
            set
            {
                if (!ObjectTypeCollectionsIsEqual(m_supportedObjectTypes, value))
                {
                    m_supportedObjectTypes = value;
                    InitControls();
                    // After a rebuild, every supported type counts as current, and both properties
                    // then refer to the same array.
                    CurrentObjectTypes = SupportedObjectTypes;
                }
            }
        }

        internal Dictionary<SqlObjClass, IObjectType> ObjectTypeControls
        {
            get { return m_objectTypeControls; }
        }

        /// <summary>
        /// Adds the numeric enum value of each checked row's type as a decimal. For example,
        /// checked rows whose types have the values 1 and 4 give 5, and no checked rows give 0.
        /// </summary>
        internal decimal BitwiseSet
        {
            get
            {
                decimal ret = new decimal();
                foreach (IObjectType temp in m_objectTypeControls.Values)
                {
                    if (temp.Checked)
                    {
                        ret += (decimal)temp.Type;
                    }
                }

                return ret;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// For each supported type, does a linear search of the current types and shows the row
        /// only if it is found. With supported [A,B,C] and current [C,A], rows A and C are shown
        /// and B is hidden. A current type that is not supported has no effect.
        /// </summary>
        private void UpdateInterface()
        {
            if (SupportedObjectTypes == null)
                return;

            for (int i = 0; i < SupportedObjectTypes.Length; i++)
            {
                int j = -1;
                for (int k = 0; k < CurrentObjectTypes.Length; k++)
                {
                    if (SupportedObjectTypes[i] == CurrentObjectTypes[k])
                    {
                        j = k;
                        break;
                    }
                }

                if (m_objectTypeControls.ContainsKey(SupportedObjectTypes[i]))
                    m_objectTypeControls[SupportedObjectTypes[i]].Visible = j >= 0;
            }
        }

        /// <summary>
        /// Adds the rows in reverse with DockStyle.Top. Because the control added last is docked
        /// first, the first element of the array ends up at the top.
        /// </summary>
        private void InitControls()
        {
            gbxAll.Controls.Clear();
            m_objectTypeControls = new Dictionary<SqlObjClass, IObjectType>();

            for (int i = gbxAll.Controls.Count - 1; i >= 0; i--)
            {
                gbxAll.Controls.Remove(gbxAll.Controls[i]);
                gbxAll.Controls[i].Dispose();
            }

            if (m_supportedObjectTypes != null)
            {
                for (int i = m_supportedObjectTypes.Length - 1; i >= 0; i--)
                {
                    DbObjectType chk = new DbObjectType();
                    chk.Type = m_supportedObjectTypes[i];
                    chk.Dock = DockStyle.Top;
                    // Tab order follows the array order, even though the rows are added in
                    // reverse.
                    chk.TabIndex = i;

                    chk.CheckedChanged = m_checkedChanged;
                    gbxAll.Controls.Add(chk);
                    m_objectTypeControls.Add(chk.Type, chk);
                }
            }
        }

        /// <summary>
        /// A null on either side counts as different, so assigning null, or assigning for the first
        /// time, always goes on to rebuild or redraw.
        /// </summary>
        private bool ObjectTypeCollectionsIsEqual(SqlObjClass[] objectTypes1, SqlObjClass[] objectTypes2)
        {
            if (objectTypes1 == null || objectTypes2 == null)
                return false;

            if (objectTypes1.Length != objectTypes2.Length)
                return false;

            for (int i = 0; i < objectTypes1.Length; i++)
            {
                if (objectTypes1[i] != objectTypes2[i])
                    return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Disposes the designer container if one exists; the base class then disposes the panel
        /// and the rows inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the single borderless panel that fills the control and holds all the rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxAll = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // gbxAll
            // 
            this.gbxAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxAll.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gbxAll.Location = new System.Drawing.Point(0, 0);
            this.gbxAll.Margin = new System.Windows.Forms.Padding(4);
            this.gbxAll.Name = "gbxAll";
            this.gbxAll.Size = new System.Drawing.Size(437, 284);
            this.gbxAll.TabIndex = 22;
            // 
            // DbObjectTypeGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.gbxAll);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DbObjectTypeGroup";
            this.Size = new System.Drawing.Size(437, 284);
            this.ResumeLayout(false);
        }
    }
}
