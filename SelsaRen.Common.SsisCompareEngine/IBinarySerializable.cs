/*
 * Declares methods for writing to a BinaryWriter and reading from a BinaryReader.
 */
using System.IO;

namespace SelsaRen.Common.SsisCompareEngine
{
    interface IBinarySerializable
    {
        void BinaryWrite(BinaryWriter writer);
        void BinaryRead(BinaryReader reader);
    }

}
