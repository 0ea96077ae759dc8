// Stand-in for the device's camera and photo library, which can't be had here: each hands back a
// blank placeholder picture.
using UnityEngine;

public static class DeviceCamera
{
    public static Sprite TakePicture()
    {
        return new Sprite { name = "camera picture" };
    }

    public static Sprite PickFromLibrary()
    {
        return new Sprite { name = "library picture" };
    }
}
