/*
 * Collects warnings, added either as free text or as a WarningType with up to three string
 * parameters, and each form can also be tied to a SqlObject. Count, Clear and GetEnumerator manage
 * the contents. The gathered warnings come back either as a string array or as one string.
 */
using System.Collections;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Comments
{
    public interface IWarningCollection
    {
        void Add(string warningText);
        void Add(WarningType warningType);
        void Add(WarningType warningType, string param0);
        void Add(WarningType warningType, string param0, string param1);
        void Add(WarningType warningType, string param0, string param1, string param2);
        void Add(string warningText, SqlObject obj);
        void Add( WarningType warningType, SqlObject obj );
        void Add( WarningType warningType, string param0, SqlObject obj );
        void Add( WarningType warningType, string param0, string param1, SqlObject obj );
        void Add( WarningType warningType, string param0, string param1, string param2, SqlObject obj );

        int Count { get; }

        void Clear();
        IEnumerator GetEnumerator();
        string[] GetWarningsList();
        string GetWarnings();
    }
}
