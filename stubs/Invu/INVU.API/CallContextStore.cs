// Stand-in for the document-management client API. The program wraps each records-system call
// in a CallContextStore; the stand-in keeps no call context, so there is nothing to keep or restore.
using System;

namespace INVU.API
{
    public class CallContextStore : IDisposable
    {
        public void Dispose() { }
    }
}
