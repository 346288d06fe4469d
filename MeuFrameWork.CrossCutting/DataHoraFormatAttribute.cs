/*
 * Attaches one or more date and time format strings to a member, which GetFormats reads back.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public class DataHoraFormatAttribute : Attribute
    {
        public string[] Value { get; }

        public DataHoraFormatAttribute(params string[] value)
        {
            Value = value;
        }
    }
}
