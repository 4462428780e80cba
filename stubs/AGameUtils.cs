// Stand-in for the publisher's store-link helper: logs the link it is asked to open.
using UnityEngine;

public static class AGameUtils
{
    public static void rateUsLink() => Debug.Log("AGameUtils rateUsLink");
    public static void moreAppsLink() => Debug.Log("AGameUtils moreAppsLink");
}
