/*
 * Patch wraps DiffMaker: Make passes destination, source and patch file to CompressFile, and Apply
 * passes patch, source and destination file to ExtractFile.
 */
namespace TORTALIX.General
{
    public static class Patch
    {
        public static void Make(string SourceFile, string DestFile, string PatchFile)
        {
            DiffMaker DiffMaker = new DiffMaker();
            DiffMaker.CompressFile(DestFile, SourceFile, PatchFile);
        }

        public static void Apply(string SourceFile, string PatchFile, string DestFile)
        {
            DiffMaker DiffMaker = new DiffMaker();
            DiffMaker.ExtractFile(PatchFile, SourceFile, DestFile);
        }
    }
}
