using System.IO;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Properties for database
	/// </summary>
	public class SqlDatabaseProperties: SelsaRen.Common.ServerScripting.ServerRole
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public SqlDatabaseProperties(global::SelsaRen.Common.Scripting.IObjectsCollection exProperties) : base ()
		{
			this.objectClass = SqlObjClass.SQLDatabaseProperties;
			this.Name = "Database extended properties ";
			// Every extended property in the collection is added. A null collection throws here.
			foreach (SelsaRen.Common.Scripting.SqlExProperty ep in exProperties)
			{
				AddExtendedProperty(ep);
			}
		}
		/// <summary>
		/// Gets ObjectClass name
		/// </summary>
		public override string ObjectClassName
		{
			get
			{
				return "SQLDatabaseProperties";
			}
		}
		/// <summary>
		/// Gets ObjectClass 
		/// </summary>
		public override SqlObjClass ObjectClass
		{
			get
			{
				return this.objectClass;
			}
		}
		/// <summary>
		/// Gets object's exists statement.
		/// </summary>	
		public override string ExistsStatement
		{
			get
			{
				// Empty, so no existence check is scripted for this object.
				return "";
			}
		}
		/// <summary>
		/// Builds creation script foe the object.
		/// </summary>
		/// <param name="script">Stream for the script to be wriiten into.</param>
		/// <returns>True if sucessfull, false otherwise.</returns>
		public override bool ScriptCreate(StreamWriter script)
		{
			// Only extended properties are scripted. The result is always true.
			this.CreateExProperties(script);
			return true;
		}
		
		/// <summary>
		/// Builds drop script for this object.
		/// </summary>
		/// <param name="script">Stream for the script to be saved into.</param>
		/// <returns>True if sucessfull, false otherwise.</returns>
		public override bool ScriptDrop(StreamWriter script)
		{
			// Only the extended properties are dropped, and the result is always true.
			this.DropExProperties(script);
			return true;

		}
	}
}
