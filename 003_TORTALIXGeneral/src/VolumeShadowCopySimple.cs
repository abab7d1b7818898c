/*
 * Asks another process to resolve file names through a shared settings file. The client writes a
 * command and a file name into the store's settings, saves them through FileComms, and then waits
 * for the file to change. Once it changes, it reloads the reply into the same settings object. The
 * client and the comms object share that one store, so the order must be: set fields, Save, then
 * wait.
 */
using System;
using Newtonsoft.Json;

namespace TORTALIX.General
{
    public class VolumeShadowCopySimpleServiceClient
    {
        private VolumeShadowCopySimpleServiceDataStore _Store;
        private FileComms _Comms;

        public VolumeShadowCopySimpleServiceClient(string CommsFileName, string UniqueId)
        {
            _Store = new VolumeShadowCopySimpleServiceDataStore(CommsFileName);
            // The channel name is "VSSSS" followed by UniqueId, so two clients with different ids
            // keep their messages apart.
            _Comms = new FileComms(_Store, "VSSSS" + UniqueId);
        }

        public string GetVolumeSourceFileName(string FileName)
        {
            //Set up command
            _Store.Settings.Command = "GetVolumeSourceFileName";
            _Store.Settings.FileName = FileName;
            _Comms.Save();


            //Wait for it to be done
            if (!_Comms.WaitForChangeAndLoad(false, 30000))
            {
                // A false result means no change was loaded within the 30000 wait limit.
                throw new Exception("Cannot get VSS file name from service");
            }

            // After the reload, a non-empty ErrorMessage becomes an exception. Otherwise FileName
            // now holds the reply, not the name that was sent.
            if (_Store.Settings.ErrorMessage != string.Empty)
            {
                throw new Exception("Cannot get VSS file name from service: " + _Store.Settings.ErrorMessage);
            }
            return _Store.Settings.FileName;
        }

        public void FinishWithServer()
        {
            // Sends "End" without waiting, so no reply is read back.
            _Store.Settings.Command = "End";
            _Comms.Save();
        }
    }

    public class VolumeShadowCopySimpleServiceDataStore : SettingsStore<VolumeShadowCopySimpleServiceData>
    {
        public VolumeShadowCopySimpleServiceDataStore(string StorageFileName)
        {
            FileName = StorageFileName;
        }       

    }
}
