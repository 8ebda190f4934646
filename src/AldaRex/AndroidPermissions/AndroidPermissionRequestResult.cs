using System;

namespace AldaRex
{
    /// <summary>
    /// Represents a result received from native Android when result is received.
    /// </summary>
    [Serializable]
    public class AndroidPermissionRequestResult 
    {
        /// <summary>
        /// Permission for which the result is received.
        /// </summary>
        public string Permission;

        /// <summary>
        /// Raw status received from native android.
        /// </summary>
        public int RawStatus;

        /// <summary>
        /// Status of the permission.
        /// </summary>
        public AndroidPermissions.NativeAndroidPermissionStatus Status => (AndroidPermissions.NativeAndroidPermissionStatus) RawStatus;

        /// <summary>
        /// When set to true, prompt on permission status bar won't appear again for this permission
        /// </summary>
        public bool NeverAskAgain{ set; get; }
    }
}
