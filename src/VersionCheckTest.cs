/*
 * Test behaviour that extracts a fixed archive on start and polls network connectivity every
 * frame.
 */
using VersionCheck;
using UnityEngine;

public class VersionCheckTest : MonoBehaviour {

    void Start()
    {
        ZipUtils.DeCompress("d:\\1.zip", "d:\\tttt");
    }

    public bool isConnectionStatus;
    public FileDownloader fdl;
    void Update() {
        isConnectionStatus = NetworkStatusCheck.IsCheckNetworkConnection;
    }
}
