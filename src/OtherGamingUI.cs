/*
 * Publishes itself as the static instance and, on Awake, binds the magnet icon and three power-up
 * shells found by child name, taking each shell's "textLife" child as that power-up's time label.
 */
using UnityEngine;

public class OtherGamingUI : MonoBehaviour {
    public static OtherGamingUI instance;
    public GameObject oMagnetIconUI;
    public GameObject oToolShieldShellUI;
    public GUIText textShieldLifeTime;
    public GameObject oToolAutoJumpShellUI;
    public GUIText textAutoJumpLifeTime;
    public GameObject oToolAddSpeedShellUI;
    public GUIText textAddSpeedLifeTime;

    void Awake() {
        instance = this;
        // Includes this object's own Transform but skips inactive children; if a name repeats, the
        // last match in the array wins.
        Transform[] children = transform.GetComponentsInChildren<Transform>();

        for (int i = 0; i < children.Length; i++) {
            if (children[i].name.Equals("magnetIcon")) {
                oMagnetIconUI = children[i].gameObject;
            } else if (children[i].name.Equals("toolAddSpeed")) {
                oToolAddSpeedShellUI = children[i].gameObject;

                // Throws if the shell has no "textLife" child, ending the scan before later
                // children are bound.
                textAddSpeedLifeTime = oToolAddSpeedShellUI.transform.FindChild("textLife").guiText;
            } else if (children[i].name.Equals("toolAutoJump")) {
                oToolAutoJumpShellUI = children[i].gameObject;

                textAutoJumpLifeTime = oToolAutoJumpShellUI.transform.FindChild("textLife").guiText;
            } else if (children[i].name.Equals("toolShield")) {
                oToolShieldShellUI = children[i].gameObject;

                textShieldLifeTime = oToolShieldShellUI.transform.FindChild("textLife").guiText;
            }
        }

    }

    void OnDestroy() {
        // Leaves in place a newer instance set by a later Awake.
        if (instance == this) {
            instance = null;
        }
    }
}
