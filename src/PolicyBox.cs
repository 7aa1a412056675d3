/*
 * Runs an agreement panel that shows three policy texts and waits for the user to tick enough
 * check marks before the panel closes itself. Start finds the panel's parts by child name under
 * "Container", scales the UI on narrow screens, sizes the touch sensor and enables the three
 * cameras. After a short delay it loads the policy text files into their labels. Tapping a check
 * mark toggles it and registers its sprite in a list. The confirm button counts the marks that are
 * currently shown and closes the panel only when at least numRequiredAgree are on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PolicyBox : MonoBehaviour {
    /// <summary>
    /// Static and shared by all instances: Create sets it to true, and a confirm that passes the
    /// agreement check sets it to false.
    /// </summary>
    public static bool isActive;

    private GameObject oActivePolicy;
    private Transform tPolicy;
    private ShortTimeMessage shortMessage;
    /// <summary>
    /// Filled in Start by child name: 0 is "Button", 1 is "PolicyVoiceOver" and 2 is
    /// "PolicySendPhoto". ShowPolicyCamera uses every slot, so all three children must be found.
    /// </summary>
    private GameObject[] policyTypes = new GameObject[3];
    /// <summary>
    /// Minimum number of check marks that must be shown when the confirm button is pressed.
    /// </summary>
    private int numRequiredAgree = 7;
    private UILabel[] labels = new UILabel[3];
    /// <summary>
    /// A sprite is added only the first time its mark is toggled, so a mark that was never tapped
    /// is never counted.
    /// </summary>
    private List<UISprite> sprites = new List<UISprite>();
    private NxSoundMgr myAudio;

    private void Awake() {
    }

    void Start() {
        oActivePolicy = GameObject.Find("ActivePolicyCamera");
        Transform temp = GameObject.Find("Container").transform;
        tPolicy = temp.parent;

        Transform child;
        // Only direct children of "Container" are scanned. A child whose name matches no case is
        // skipped, and its slot stays null.
        for (int i=0; i<temp.GetChildCount(); i++) {
            child = temp.GetChild(i);
            switch (child.name) {
                case "Button" 				:	policyTypes[0] = child.gameObject;											break;
                case "PolicyVoiceOver" 	:	policyTypes[1] = child.gameObject;											break;
                case "PolicySendPhoto" 	:	policyTypes[2] = child.gameObject;											break;
                case "PolicyPhotoSharing" 	:	labels[0] = child.GetChild(0).GetComponent<UILabel>();	break;
                case "PolicyLocation" 		:	labels[1] = child.GetChild(0).GetComponent<UILabel>();	break;
                case "PolicyAlbumAccess" 	:	labels[2] = child.GetChild(0).GetComponent<UILabel>();	break;
            }
        }
        // Example: at 1280x800 the ratio is 1.6, so no scaling happens and resetLocation is 240.
        // At 1024x768 the ratio is about 1.333, and uiSize becomes about 0.889.
        float ratioWH = (float)Screen.width / (float)Screen.height;
        float resetLocation = ratioWH * 150;
        if (ratioWH < 1.5f) {
            float uiSize = ratioWH / 1.5f;
            // Only the x scale follows the aspect ratio. It is applied to both the camera object
            // and the panel's parent.
            Vector3 changeSIZE = new Vector3(uiSize, 0.999f, 0.999f);
            oActivePolicy.transform.localScale = changeSIZE;
            tPolicy.localScale = changeSIZE;
        }
        
        GameObject collider = GameObject.Find("PolicySensor");
        // Collider width is 1.3 × ratio × 150; for example, a ratio of 1.6 gives 312.
        collider.GetComponent<BoxCollider>().size = new Vector3(resetLocation * 1.3f, 70, 0.01f);

        myAudio = NxSoundMgr.CreateObject();
        NxSoundMgr.CreateObject().Play("Sound/Button104");

        // The cameras are enabled now and enabled again after the delayed text load.
        ShowPolicyCamera(true);
        StartCoroutine(WaitOpenCamera());
    }

    void ReadPolicyFile(string file, UILabel ul) {
        // The file name is appended directly to rootDataPath. A missing or empty file leaves the
        // label's current text unchanged.
        string path = GlobalData.rootDataPath + file;
        System.IO.FileInfo f = new System.IO.FileInfo(path);
        if (f.Exists) {
            System.IO.StreamReader fr = new System.IO.StreamReader(path);
            string fs = fr.ReadToEnd();
            fr.Close();
            if (fs != null) {
                if (fs.Length > 0) {
                    ul.value = fs;
                }
            }
        }
    }

    void ShowPolicyCamera(bool enabled) {
        for (int i = 0; i < policyTypes.Length; i++) {
            policyTypes[i].camera.enabled = enabled;
        }
    }

    IEnumerator WaitOpenCamera() {
        // The policy texts are filled in only after this 0.8 second wait.
        yield return new WaitForSeconds(0.8f);

        ReadPolicyFile("policy_service.txt", labels[0]);
        ReadPolicyFile("policy_location.txt", labels[1]);
        ReadPolicyFile("policy_album_access.txt", labels[2]);
        ShowPolicyCamera(true);
    }

    void Update() {
    }

    public static void Create() {
        GameObject temp = Resources.Load("Container/PolicyBox") as GameObject;
        GameObject obj = Instantiate(temp) as GameObject;
        obj.name = "PolicyBox";
        obj.transform.parent = obj.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        isActive = true;
    }
    private void BtnProcess(GameObject obj) {
        // "PolicyButton" is the confirm button. Any other object that is tapped is treated as a
        // check-mark row.
        if (obj.name == "PolicyButton" ) {
            // With a null argument, CheckSprite returns the number of registered sprites that are
            // currently enabled.
            if (CheckSprite(null) < numRequiredAgree) {
                ShowMessage(GlobalData.ResultTextLoad.GetTextDesc(TextDescInfo.Dialog));
                return;
            }
            base.gameObject.SetActiveRecursively(false);
            isActive = false;
        }
        else {
            Transform temp = ProfileBox.FindChildObject(obj.transform, "CheckMark");
            if (temp != null) {
                UISprite us = temp.GetComponent<UISprite>();
                // Flips the mark's visibility and then registers its sprite, so counting sees the
                // new state.
                us.enabled = (us.enabled) ? false : true;
                CheckSprite(us);
            }

            myAudio.Play("Sound/Button111");
        }
    }

    /// <summary>
    /// Serves two purposes. A non-null sprite is registered once and its index is returned, so
    /// duplicates are ignored. A null argument counts the enabled sprites instead.
    /// </summary>
    private int CheckSprite(UISprite us) {
        if (us != null) {
            for (int i = 0; i < sprites.Count; i++) {
                if (sprites[i] == us) return i;
            }
            sprites.Add(us);
            return sprites.Count - 1;
        }
        else {
            int count = 0;
            for (int i = 0; i < sprites.Count; i++) {
                if (sprites[i].enabled) count++;
            }
            return count;
        }
    }

    private void ShowMessage(string msg) {
        // Keeps looking up "ShortMessage" on each call until it is found. If it is not found, the
        // message is dropped.
        if (shortMessage == null) {
            GameObject obj = GameObject.Find("ShortMessage");
            if (obj != null) {
                shortMessage = obj.GetComponent<ShortTimeMessage>();
            }
        }
        if (shortMessage == null) return;

        shortMessage.SetMessage(msg, 0.1f);
        shortMessage.SetMessageBack(ShortTimeMessage.eMSGBACK.nothing);
    }
}
