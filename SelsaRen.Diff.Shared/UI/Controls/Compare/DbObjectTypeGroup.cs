  /*
   * Shows one check box control per supported SQL object type in a docked panel and reports the
   * checked ones as a single summed decimal value. Setting SupportedObjectTypes rebuilds the
   * controls and then makes every supported type current, while setting CurrentObjectTypes only
   * hides or shows the controls that already exist. The stored checked-changed handler is shared
   * by the existing controls and by those that InitControls builds later.
   */
  using SelsaRen.Common.Scripting;
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  
  namespace SelsaRen.Diff.Shared.UI.Controls.Compare
  {
      /// <summary>
      /// User control with database object types.
      /// </summary>
      internal partial class DbObjectTypeGroup : UserControl
      {
          /// <summary>   The supported object types. </summary> 
          private SqlObjClass[] m_supportedObjectTypes = null;
  
          /// <summary>   The current object types. </summary>
          private SqlObjClass[] m_currentObjectTypes = null;
  
          /// <summary>
          /// The object type controls. 
          /// </summary>
          private Dictionary<SqlObjClass, IObjectType> m_objectTypeControls = null;
  
          /// <summary>   The checked changed event handler. </summary>
          private EventHandler m_checkedChanged;

          /// <summary>
          /// Builds the empty panel; the type boxes come with SupportedObjectTypes.
          /// </summary>
          public DbObjectTypeGroup()
          {
              InitializeComponent();
          }
  
          /// <summary>
          /// Sets the checked changed handler of the object type controls.
          /// </summary>
          public EventHandler CheckedChanged
          {
              set
              {
                  // The handler is kept as well as applied, so that controls InitControls builds
                  // later get it too. Only entries that are DbObjectType instances receive it.
                  m_checkedChanged = value;
                  foreach (IObjectType iObj in m_objectTypeControls.Values)
                  {
                      DbObjectType objType = iObj as DbObjectType;
                      if (objType != null)
                      {
                          objType.CheckedChanged = m_checkedChanged;
                      }
                  }
              }
          }
  
          public SqlObjClass[] CurrentObjectTypes
          {
              get { return m_currentObjectTypes; }
              set
              {
                  // The comparison is by elements and order, so a new array with the same sequence
                  // does nothing. Null never counts as equal, so assigning null always runs the
                  // update.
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
                      // Every supported type becomes current, which lets UpdateInterface set
                      // visibility on the new controls. If the current types already held the same
                      // sequence, the setter skips UpdateInterface.
                      CurrentObjectTypes = SupportedObjectTypes;
                  }
              }
          }
  
          internal Dictionary<SqlObjClass, IObjectType> ObjectTypeControls
          {
              get { return m_objectTypeControls; }
          }
  
          /// <summary>
          /// Gets the current bitset.
          /// </summary>
          internal decimal BitwiseSet
          {
              get
              {
                  decimal result = 0;
                  foreach (IObjectType iObj in m_objectTypeControls.Values)
                  {
                      if (iObj.Checked)
                      {
                          // Adds the numeric value of each checked type. When every type is a
                          // distinct single bit, the sum equals their bitwise OR: checked types 1
                          // and 4 give 5. Decimal holds the whole ulong range with no sign
                          // problem.
                          result += (decimal)(ulong)iObj.Type;
                      }
                  }
                  return result;
              }
          }
  
          /// <summary>   Updates the interface visibility object type controls. </summary>
          private void UpdateInterface()
          {
              if (SupportedObjectTypes == null)
              {
                  return;
              }

              // A control is visible only if its type appears anywhere in CurrentObjectTypes,
              // whatever the order. With supported {A,B,C} and current {C,A}, A and C show and B
              // is hidden.
              for (int index = 0; index < SupportedObjectTypes.Length; index++)
              {
                  int current = -1;
                  for (int i = 0; i < CurrentObjectTypes.Length; i++)
                  {
                      if (SupportedObjectTypes[index] == CurrentObjectTypes[i])
                      {
                          current = i;
                          break;
                      }
                  }
                  // Types in CurrentObjectTypes that are not supported have no control and are
                  // ignored.
                  if (m_objectTypeControls.ContainsKey(SupportedObjectTypes[index]))
                  {
                      m_objectTypeControls[SupportedObjectTypes[index]].Visible = (current >= 0);
                  }
              }
          }
  
          /// <summary>   Initializes the controls. </summary>
          private void InitControls()
          {
              gbxAll.Controls.Clear();
              m_objectTypeControls = new System.Collections.Generic.Dictionary<SqlObjClass, IObjectType>();
              for (int i = gbxAll.Controls.Count - 1; i >= 0; i--)
              {
                  gbxAll.Controls.Remove(gbxAll.Controls[i]);
                  gbxAll.Controls[i].Dispose();
              }
              if (m_supportedObjectTypes != null)
              {
                  // With DockStyle.Top, WinForms docks the last-added control first, at the very
                  // top. Adding the types in reverse therefore lists them top to bottom in array
                  // order, with TabIndex following the same order.
                  for (int index = m_supportedObjectTypes.Length - 1; index >= 0; index--)
                  {
                      DbObjectType objType = new DbObjectType();
                      objType.Type = m_supportedObjectTypes[index];
                      objType.Dock = DockStyle.Top;
                      objType.TabIndex = index;
                      objType.CheckedChanged = m_checkedChanged;
                      gbxAll.Controls.Add(objType);
                      // Dictionary.Add throws an ArgumentException on a duplicate key, so a type
                      // that appears twice in SupportedObjectTypes stops the rebuild.
                      m_objectTypeControls.Add(objType.Type, objType);
                  }
              }
          }
  
          /// <summary>   Object type collections is equal. </summary>
          /// <param name="objectTypes1"> The first object types. </param>
          /// <param name="objectTypes2"> The second object types. </param>
          /// <returns>   True if both collections hold the same types in the same order, false otherwise. </returns>
          private bool ObjectTypeCollectionsIsEqual(SqlObjClass[] objectTypes1, SqlObjClass[] objectTypes2)
          {
              // A null on either side, including both, counts as a difference, so setters treat it
              // as a change.
              if (objectTypes1 is null || objectTypes2 is null)
              {
                  return false;
              }
              if (objectTypes1.Length != objectTypes2.Length)
              {
                  return false;
              }
              for (int index = 0; index < objectTypes1.Length; index++)
              {
                  if (objectTypes1[index] != objectTypes2[index])
                  {
                      return false;
                  }
              }
              return true;
          }
      }
  }
