/*
 * Reports a development machine when a .pdb file named after the application executable exists.
 */
namespace TORTALIX.General
{
  // Application debugging & diagnostic tools
  public static class AppDebug
  {
    public static bool DevelopmentMachine { get { return FileTools.FileExists(FileTools.GetFileNameNoExt(SystemInfo.ApplicationExe) + ".pdb"); } }
  }
}
