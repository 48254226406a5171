/*
 * Names the patch kinds and pairs one kind with source and destination strings.
 */
namespace UploadPatch
{
    public enum PatchType
    {
        EM_FULL_CLIENT = 0,
        EM_CLIENT_PATCH = 1,
        EM_BINARY = 2,
        EM_GLOBALDB = 3,
        EM_DATA_FDB = 4,
        EM_LUASCRIPT_FDB = 5,
        EM_MODEL_FDB = 6,
        EM_WDB = 7,
        EM_OTHER = 8,
        EM_NONE = 9,
    };

    /// <summary>
    /// A default instance gets Type EM_FULL_CLIENT, since that member is 0, and null strings.
    /// </summary>
    public struct StructDataInfo
    {
        public PatchType Type;
        public string Source;
        public string Dest;
    };
}
