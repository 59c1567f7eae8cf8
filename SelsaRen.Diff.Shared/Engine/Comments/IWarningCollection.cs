/*
 * Declares a warning collection filled with free text or a WarningType plus up to three string
 * parameters. Each form can also be tied to a SqlObject. Results come back as an array or as one
 * string.
 */
using System.Collections;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Comments
{
    public interface IWarningCollection
    {
        void Add(string warningText);
        void Add(WarningType warningType);
        void Add(WarningType warningType, string param0);
        void Add(WarningType warningType, string param0, string param1);
        void Add(WarningType warningType, string param0, string param1, string param2);

        void Add(string warningText, SqlObject obj);
        void Add(WarningType warningType, SqlObject obj);
        void Add(WarningType warningType, string param0, SqlObject obj);
        void Add(WarningType warningType, string param0, string param1, SqlObject obj);
        void Add(WarningType warningType, string param0, string param1, string param2, SqlObject obj);
        int Count { get; }
        void Clear();
        /// <summary>
        /// A public GetEnumerator is enough for foreach over an implementation, because foreach
        /// matches the method pattern even without the IEnumerable interface.
        /// </summary>
        IEnumerator GetEnumerator();
        string[] GetWarningsList();
        string GetWarnings();
    }
}
