using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gets a player's picture from the device and puts it on the row whose picture button opened the
/// choose picture panel.
/// </summary>
public class EditImage : MonoBehaviour {

    public void OpenCamera()
    {
        Transform row = GetComponent<UISetup>().tempPlayerBtn.transform.parent;
        row.FindChild("user_picture").GetComponent<Image>().sprite = DeviceCamera.TakePicture();
    }

    public void OpenLibrary()
    {
        Transform row = GetComponent<UISetup>().tempPlayerBtn.transform.parent;
        row.FindChild("user_picture").GetComponent<Image>().sprite = DeviceCamera.PickFromLibrary();
    }
}
