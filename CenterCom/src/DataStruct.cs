/*
 * Contract for a block that loads from, and serializes to, DataSize bytes and is identified by its
 * Command and Version bytes.
 */
using System;

namespace CenterCom
{
    public interface DataStruct
    {
        int Fill(byte[] data);

        byte[] GetBytes();

        int DataSize
        {
            get;
        }
        byte Version
        {
            get;
        }
        byte Command
        {
            get;
        }
    };
}
