/*
 * Configures the AdColony SDK when Unity starts this component, passing the static app and zone
 * ids.
 */
using UnityEngine;


public class AdColonyManager : MonoBehaviour
{
    public static string AppId = "YOUR_ADCOLONY_APP_ID"; // Your app id here
    public static string ZoneId = "YOUR_ADCOLONY_ZONE_ID";

    void Start()
    {
        // Ids changed after Start are not passed to the SDK.
        AdColony.Configure("version:1.0.1,store:google", AdColonyManager.AppId, new string[] { AdColonyManager.ZoneId, AdColonyManager.ZoneId });
    }
}
