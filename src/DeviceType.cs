using UnityEngine;

public static class DeviceType
{
    // "ipad" for 4:3 landscape screens, "phone" for wider ones.
    public static string CheckDeviceType()
    {
        return (float)Screen.width / Screen.height < 1.5f ? "ipad" : "phone";
    }
}
