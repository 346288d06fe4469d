/*
 * Four exception types that add nothing to Exception and offer only a parameterless constructor,
 * so they carry no message.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public class ExceptionDebug : Exception { public ExceptionDebug() : base() { } }
    public class ExceptionErro : Exception { public ExceptionErro() : base() { } }
    public class ExceptionInfo : Exception { public ExceptionInfo() : base() { } }
    public class ExceptionFatal : Exception { public ExceptionFatal() : base() { } }
}
