using UnityEngine;

// The main menu's scene and buttons are not in this project; GamePlay reads only these statics.
public class MainMenu : MonoBehaviour {
    // 1-based; 0 selects no car.
    public static int CarSelected;
    public static bool boolcar1;
    // 1-based.
    public static int Level;
}
