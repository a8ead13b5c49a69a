// Stand-in for the host's BSTCommunication library (not available here): the plug-in only imports the static
// members of NvmMemory (using static BSTCommunication.NvmMemory) and calls none of them.

namespace BSTCommunication
{
    /// <summary>NVM access of the host library; no member is called by the plug-in.</summary>
    public static class NvmMemory
    {
    }
}
