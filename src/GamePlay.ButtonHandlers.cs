/*
 * Builds and wires the gameplay scene's particle objects, runs the exit sequence, and handles
 * clicks from the editor-loop panel and the result screen. SetParticleEffects clones each prefab
 * template under particleRoot, rescales the clones in one play mode, and then clears most template
 * fields. JumptoResult and ResultAddFriend share one pattern: they map the clicked GameObject's
 * name to a case number through a table built on first use (jumpButtonIndex, resultButtonIndex)
 * and switch on that number. The edit cases share stage state in frameProxyMap, frameData and
 * routeCount. Result buttons either call GameClosing directly or store a target in currentGoState
 * for a later press to use. GetRecord_PlayParam derives an int from playMode and
 * GlobalData.playSpeed.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GamePlay : MonoBehaviour
{
	// Fields this piece reads and writes under its own names; the first commit declares no other name for them.
	private int chartsProxy, frameData, frameProxyMap, frameTemplate, messageOptions, pauseId;
	/// <summary>
	/// fadeTransform is the fade overlay that GameClosing moves into place. particleRoot is the
	/// parent of every clone made in SetParticleEffects.
	/// </summary>
	private Transform fadeTransform, particleRoot;
	/// <summary>
	/// framePosition decides whether edit case 12 calls Edit_Pause before changing state.
	/// frameVersion is set when edit case 11 stores positions. isTextHandler gates result case 9.
	/// </summary>
	private bool framePosition, frameVersion, isTextHandler;
	/// <summary>
	/// routeCount is stepped by edit cases 9 and 10, clamped, and shown in inputEditor; case 11
	/// divides it to get a z value. resultOpenTime is subtracted from variableDisposed to measure
	/// how long the result screen has been open. viewTime is compared with pauseId in the same
	/// case.
	/// </summary>
	private float framePositionMs, resultOpenTime, routeCount, viewTime;
	/// <summary>
	/// These particle fields are prefab templates, not live objects. SetParticleEffects clones each
	/// one once or more and then sets most of them to null.
	/// </summary>
	private GameObject goEditor, particleEffect, particleEffect10, particleEffect11, particleEffect12, particleEffect13;
	private GameObject particleEffect14, particleEffect15, particleEffect16, particleEffect17, particleEffect2, particleEffect3;
	private GameObject particleEffect4, particleEffect5, particleEffect6, particleEffect7, particleEffect8, particleEffect9;
	/// <summary>
	/// inputEditor shows routeCount between a fixed prefix and suffix. The text and color of
	/// messageVersion change at each edit stage.
	/// </summary>
	private UILabel inputEditor, messageVersion;
	/// <summary>
	/// object2Disposed is turned on and off in step with goEditor's BoxCollider in edit case 0.
	/// </summary>
	private UISprite object2Disposed;
	/// <summary>
	/// particleLocalPosition is the local position every particle clone receives. popupPosition is
	/// where result case 1 places the handlerCount popup.
	/// </summary>
	private Vector3 particleLocalPosition, popupPosition;
	/// <summary>
	/// Played as the click sound when result case 9 starts the add-friend call.
	/// </summary>
	private AudioSource rhythmSpeedUp;
	/// <summary>
	/// Edit case 0 toggles five entries of this array together. The indices come from
	/// j.SelectionStream.ShowForm, so the array must be long enough for all of them.
	/// </summary>
	private GameObject[] trySolution;
    /// <summary>
    /// Each clone goes through the same steps: instantiate the template at the world origin with no
    /// rotation, parent it under particleRoot, reset its local scale and position, and name it from
    /// j.PaneLoader.ShowForm. Some templates feed more than one field: particleEffect2 gives
    /// sessionMap and idHandle, and particleEffect gives propStoreEnabled, valuesHeader and
    /// childLine. Each clone is a separate object.
    /// </summary>
    private void SetParticleEffects()
    {
        this.sessionMap = UnityEngine.Object.Instantiate(this.particleEffect2, Vector3.zero, Quaternion.identity) as GameObject;
        // Assigning Transform.parent keeps the object's world position, rotation and scale, so the
        // next two lines are needed to reset its local scale and position relative to
        // particleRoot.
        this.sessionMap.transform.parent = this.particleRoot;
        this.sessionMap.transform.localScale = Vector3.one;
        this.sessionMap.transform.localPosition = this.particleLocalPosition;
        // Each clone gets its name from a lookup key rather than keeping Unity's default "(Clone)"
        // name, so code that looks up these objects by name sees the looked-up string.
        this.sessionMap.name = j.PaneLoader.ShowForm(175898);
        this.idHandle = UnityEngine.Object.Instantiate(this.particleEffect2, Vector3.zero, Quaternion.identity) as GameObject;
        this.idHandle.transform.parent = this.particleRoot;
        this.idHandle.transform.localScale = Vector3.one;
        this.idHandle.transform.localPosition = this.particleLocalPosition;
        this.idHandle.name = j.PaneLoader.ShowForm(175929);
        this.versionCount = UnityEngine.Object.Instantiate(this.particleEffect3, Vector3.zero, Quaternion.identity) as GameObject;
        this.versionCount.transform.parent = this.particleRoot;
        this.versionCount.transform.localScale = Vector3.one;
        this.versionCount.transform.localPosition = this.particleLocalPosition;
        this.versionCount.name = j.PaneLoader.ShowForm(175962);
        this.lockID = UnityEngine.Object.Instantiate(this.particleEffect4, Vector3.zero, Quaternion.identity) as GameObject;
        this.lockID.transform.parent = this.particleRoot;
        this.lockID.transform.localScale = Vector3.one;
        this.lockID.transform.localPosition = this.particleLocalPosition;
        this.lockID.name = j.PaneLoader.ShowForm(176011);
        this.previousData = UnityEngine.Object.Instantiate(this.particleEffect4, Vector3.zero, Quaternion.identity) as GameObject;
        this.previousData.transform.parent = this.particleRoot;
        this.previousData.transform.localScale = Vector3.one;
        this.previousData.transform.localPosition = this.particleLocalPosition;
        this.previousData.name = j.PaneLoader.ShowForm(176056);
        this.nextLine = UnityEngine.Object.Instantiate(this.particleEffect5, Vector3.zero, Quaternion.identity) as GameObject;
        this.nextLine.transform.parent = this.particleRoot;
        this.nextLine.transform.localScale = Vector3.one;
        this.nextLine.transform.localPosition = this.particleLocalPosition;
        this.nextLine.name = j.PaneLoader.ShowForm(176103);
        this.messageMap = UnityEngine.Object.Instantiate(this.particleEffect5, Vector3.zero, Quaternion.identity) as GameObject;
        this.messageMap.transform.parent = this.particleRoot;
        this.messageMap.transform.localScale = Vector3.one;
        this.messageMap.transform.localPosition = this.particleLocalPosition;
        this.messageMap.name = j.PaneLoader.ShowForm(176132);
        this.keywordsInitialized = UnityEngine.Object.Instantiate(this.particleEffect6, Vector3.zero, Quaternion.identity) as GameObject;
        this.keywordsInitialized.transform.parent = this.particleRoot;
        this.keywordsInitialized.transform.localScale = Vector3.one;
        this.keywordsInitialized.transform.localPosition = this.particleLocalPosition;
        this.keywordsInitialized.name = j.PaneLoader.ShowForm(176163);
        this.urlCollection = UnityEngine.Object.Instantiate(this.particleEffect7, Vector3.zero, Quaternion.identity) as GameObject;
        this.urlCollection.transform.parent = this.particleRoot;
        this.urlCollection.transform.localScale = Vector3.one;
        this.urlCollection.transform.localPosition = this.particleLocalPosition;
        this.urlCollection.name = j.PaneLoader.ShowForm(176194);
        this.dataInstance = UnityEngine.Object.Instantiate(this.particleEffect7, Vector3.zero, Quaternion.identity) as GameObject;
        this.dataInstance.transform.parent = this.particleRoot;
        this.dataInstance.transform.localScale = Vector3.one;
        this.dataInstance.transform.localPosition = this.particleLocalPosition;
        this.dataInstance.name = j.PaneLoader.ShowForm(176231);
        this.parentPropStore = UnityEngine.Object.Instantiate(this.particleEffect8, Vector3.zero, Quaternion.identity) as GameObject;
        this.parentPropStore.transform.parent = this.particleRoot;
        this.parentPropStore.transform.localScale = Vector3.one;
        this.parentPropStore.transform.localPosition = this.particleLocalPosition;
        this.parentPropStore.name = j.PaneLoader.ShowForm(176270);
        this.childTimer = UnityEngine.Object.Instantiate(this.particleEffect8, Vector3.zero, Quaternion.identity) as GameObject;
        this.childTimer.transform.parent = this.particleRoot;
        this.childTimer.transform.localScale = Vector3.one;
        this.childTimer.transform.localPosition = this.particleLocalPosition;
        this.childTimer.name = j.PaneLoader.ShowForm(176301);
        this.windowHeader = UnityEngine.Object.Instantiate(this.particleEffect9, Vector3.zero, Quaternion.identity) as GameObject;
        this.windowHeader.transform.parent = this.particleRoot;
        this.windowHeader.transform.localScale = Vector3.one;
        this.windowHeader.transform.localPosition = this.particleLocalPosition;
        this.windowHeader.name = j.PaneLoader.ShowForm(176334);
        this.currentAddress = UnityEngine.Object.Instantiate(this.particleEffect10, Vector3.zero, Quaternion.identity) as GameObject;
        this.currentAddress.transform.parent = this.particleRoot;
        this.currentAddress.transform.localScale = Vector3.one;
        this.currentAddress.transform.localPosition = this.particleLocalPosition;
        this.currentAddress.name = j.PaneLoader.ShowForm(176365);
        this.rootLock = UnityEngine.Object.Instantiate(this.particleEffect10, Vector3.zero, Quaternion.identity) as GameObject;
        this.rootLock.transform.parent = this.particleRoot;
        this.rootLock.transform.localScale = Vector3.one;
        this.rootLock.transform.localPosition = this.particleLocalPosition;
        this.rootLock.name = j.PaneLoader.ShowForm(176396);
        this.propStoreEnabled = UnityEngine.Object.Instantiate(this.particleEffect, Vector3.zero, Quaternion.identity) as GameObject;
        this.propStoreEnabled.transform.parent = this.particleRoot;
        this.propStoreEnabled.transform.localScale = Vector3.one;
        this.propStoreEnabled.transform.localPosition = this.particleLocalPosition;
        this.propStoreEnabled.name = j.PaneLoader.ShowForm(176429);
        this.valuesHeader = UnityEngine.Object.Instantiate(this.particleEffect, Vector3.zero, Quaternion.identity) as GameObject;
        this.valuesHeader.transform.parent = this.particleRoot;
        this.valuesHeader.transform.localScale = Vector3.one;
        this.valuesHeader.transform.localPosition = this.particleLocalPosition;
        this.valuesHeader.name = j.PaneLoader.ShowForm(176468);
        this.childLine = UnityEngine.Object.Instantiate(this.particleEffect, Vector3.zero, Quaternion.identity) as GameObject;
        this.childLine.transform.parent = this.particleRoot;
        this.childLine.transform.localScale = Vector3.one;
        this.childLine.transform.localPosition = this.particleLocalPosition;
        this.childLine.name = j.PaneLoader.ShowForm(176468);
        this.parentColor = UnityEngine.Object.Instantiate(this.particleEffect11, Vector3.zero, Quaternion.identity) as GameObject;
        this.parentColor.transform.parent = this.particleRoot;
        this.parentColor.transform.localScale = Vector3.one;
        this.parentColor.transform.localPosition = this.particleLocalPosition;
        this.parentColor.name = j.PaneLoader.ShowForm(176507);
        this.cancelHandle = UnityEngine.Object.Instantiate(this.particleEffect12, Vector3.zero, Quaternion.identity) as GameObject;
        this.cancelHandle.transform.parent = this.particleRoot;
        this.cancelHandle.transform.localScale = Vector3.one;
        this.cancelHandle.transform.localPosition = this.particleLocalPosition;
        this.cancelHandle.name = j.PaneLoader.ShowForm(176538);
        this.pathID = UnityEngine.Object.Instantiate(this.particleEffect13, Vector3.zero, Quaternion.identity) as GameObject;
        this.pathID.transform.parent = this.particleRoot;
        this.pathID.transform.localScale = Vector3.one;
        this.pathID.transform.localPosition = this.particleLocalPosition;
        this.pathID.name = j.PaneLoader.ShowForm(176575);
        this.captionPosition = UnityEngine.Object.Instantiate(this.particleEffect14, Vector3.zero, Quaternion.identity) as GameObject;
        this.captionPosition.transform.parent = this.particleRoot;
        this.captionPosition.transform.localScale = Vector3.one;
        this.captionPosition.transform.localPosition = this.particleLocalPosition;
        this.captionPosition.name = j.PaneLoader.ShowForm(176614);
        this.propStoreCache = UnityEngine.Object.Instantiate(this.particleEffect15, Vector3.zero, Quaternion.identity) as GameObject;
        this.propStoreCache.transform.parent = this.particleRoot;
        this.propStoreCache.transform.localScale = Vector3.one;
        this.propStoreCache.transform.localPosition = this.particleLocalPosition;
        this.propStoreCache.name = j.PaneLoader.ShowForm(176653);
        this.valuesToken = UnityEngine.Object.Instantiate(this.particleEffect16, Vector3.zero, Quaternion.identity) as GameObject;
        this.valuesToken.transform.parent = this.particleRoot;
        this.valuesToken.transform.localScale = Vector3.one;
        this.valuesToken.transform.localPosition = this.particleLocalPosition;
        this.valuesToken.name = j.PaneLoader.ShowForm(176692);
        this.previousColor = UnityEngine.Object.Instantiate(this.particleEffect17, Vector3.zero, Quaternion.identity) as GameObject;
        this.previousColor.transform.parent = this.particleRoot;
        this.previousColor.transform.localScale = Vector3.one;
        this.previousColor.transform.localPosition = this.particleLocalPosition;
        this.previousColor.name = j.PaneLoader.ShowForm(176731);
        // The last three clones come from reasonInstance, versionInstance and parentOptions rather
        // than the numbered particle fields, but go through the same parent, scale, position and
        // name steps.
        this.idAvailable = UnityEngine.Object.Instantiate(this.reasonInstance, Vector3.zero, Quaternion.identity) as GameObject;
        this.idAvailable.transform.parent = this.particleRoot;
        this.idAvailable.transform.localScale = Vector3.one;
        this.idAvailable.transform.localPosition = this.particleLocalPosition;
        this.idAvailable.name = j.PaneLoader.ShowForm(176770);
        this.generatorAvailable = UnityEngine.Object.Instantiate(this.versionInstance, Vector3.zero, Quaternion.identity) as GameObject;
        this.generatorAvailable.transform.parent = this.particleRoot;
        this.generatorAvailable.transform.localScale = Vector3.one;
        this.generatorAvailable.transform.localPosition = this.particleLocalPosition;
        this.generatorAvailable.name = j.PaneLoader.ShowForm(176803);
        this.lineMap = UnityEngine.Object.Instantiate(this.parentOptions, Vector3.zero, Quaternion.identity) as GameObject;
        this.lineMap.transform.parent = this.particleRoot;
        this.lineMap.transform.localScale = Vector3.one;
        this.lineMap.transform.localPosition = this.particleLocalPosition;
        this.lineMap.name = j.PaneLoader.ShowForm(176842);
        // Only in the play mode equal to j.SelectionStream.ShowForm(115396) are sixteen of the
        // clones passed to ResizingParticleEffect, each with its own float from
        // j.SelectionStream.gpp. Every other clone, and every clone in other modes, keeps the unit
        // scale set above.
        if (this.playMode == j.SelectionStream.ShowForm(115396))
        {
            this.ResizingParticleEffect(this.urlCollection, j.SelectionStream.gpp(115400));
            this.ResizingParticleEffect(this.dataInstance, j.SelectionStream.gpp(115404));
            this.ResizingParticleEffect(this.lockID, j.SelectionStream.gpp(115408));
            this.ResizingParticleEffect(this.previousData, j.SelectionStream.gpp(115412));
            this.ResizingParticleEffect(this.versionCount, j.SelectionStream.gpp(115416));
            this.ResizingParticleEffect(this.keywordsInitialized, j.SelectionStream.gpp(115420));
            this.ResizingParticleEffect(this.windowHeader, j.SelectionStream.gpp(115424));
            this.ResizingParticleEffect(this.parentPropStore, j.SelectionStream.gpp(115428));
            this.ResizingParticleEffect(this.nextLine, j.SelectionStream.gpp(115432));
            this.ResizingParticleEffect(this.currentAddress, j.SelectionStream.gpp(115436));
            this.ResizingParticleEffect(this.childTimer, j.SelectionStream.gpp(115440));
            this.ResizingParticleEffect(this.messageMap, j.SelectionStream.gpp(115444));
            this.ResizingParticleEffect(this.rootLock, j.SelectionStream.gpp(115448));
            this.ResizingParticleEffect(this.sessionMap, j.SelectionStream.gpp(115452));
            this.ResizingParticleEffect(this.idHandle, j.SelectionStream.gpp(115456));
            this.ResizingParticleEffect(this.lineMap, j.SelectionStream.gpp(115460));
        }
        // The template fields listed from here on are cleared once cloning is done. Instantiate
        // needs a non-null original, so for these fields SetParticleEffects can do its work only
        // once after the templates are assigned.
        this.particleEffect = null;
        this.particleEffect2 = null;
        this.particleEffect5 = null;
        this.particleEffect6 = null;
        this.particleEffect7 = null;
        this.particleEffect8 = null;
        this.particleEffect9 = null;
        this.particleEffect10 = null;
        this.particleEffect11 = null;
        this.particleEffect12 = null;
        this.particleEffect13 = null;
        this.particleEffect14 = null;
        this.particleEffect15 = null;
        this.particleEffect16 = null;
        this.particleEffect17 = null;
        this.reasonInstance = null;
        this.versionInstance = null;
    }

    /// <summary>
    /// Starts leaving gameplay: it stores the target, shows the fade overlay, sets the play-time
    /// counter and the global time scale, and then releases sound assets.
    /// </summary>
    private void GameClosing(EXIT_TARGET target)
    {
        // The target is stored in currentGoState so a later "close with the stored target" button on
        // the result screen can reuse it.
        this.currentGoState = target;
        // The overlay is moved to a fixed local position, and its Color is built from four
        // looked-up floats in red, green, blue, alpha order before the sprite is enabled.
        this.fadeTransform.localPosition = new Vector3(j.SelectionStream.gpp(115464), j.SelectionStream.gpp(115468), j.SelectionStream.gpp(115472));
        this.fadeSprite.color = new Color(j.SelectionStream.gpp(115476), j.SelectionStream.gpp(115480), j.SelectionStream.gpp(115484), j.SelectionStream.gpp(115488));
        this.fadeSprite.enabled = j.SelectionStream.ShowForm(115492) != 0;
        this.MuscicPlayLimitTime_count = j.SelectionStream.gpp(115496);
        // Time.timeScale applies to the whole Unity player, so the value set here also changes
        // every scaled-time animation and Update delta that runs during and after the exit.
        Time.timeScale = j.SelectionStream.gpp(115500);
        // The mobile sound-effect and result sound assets are released only after the visual and
        // timing state is set.
        this.ReleaseMobileSoundEffectAsset();
        this.ReleaseResultSoundAsset();
    }

    /// <summary>
    /// Handles a click on an editor-loop button. The button is identified only by its GameObject
    /// name, so renaming a button in the scene cuts it off from its case.
    /// </summary>
    private void JumptoResult(GameObject gameObject)
    {
        Vector3 localPosition;
        string name = gameObject.name;
        // A null name skips the lookup and the switch, so the click has no effect.
        if (name != null)
        {
            Dictionary<string, int> dictionary;
            // The name-to-case table is built on the first click and reused after that. Its
            // initial capacity comes from j.SelectionStream.ShowForm(115504), and it holds
            // fourteen entries whose case numbers run from 0 to 13 in the switch below.
            if (jumpButtonIndex == null)
            {
                dictionary = new Dictionary<string, int>(j.SelectionStream.ShowForm(115504)) {
                    { j.PaneLoader.ShowForm(176881), j.SelectionStream.ShowForm(115508) },
                    { j.PaneLoader.ShowForm(176898), j.SelectionStream.ShowForm(115512) },
                    { j.PaneLoader.ShowForm(176915), j.SelectionStream.ShowForm(115516) },
                    { j.PaneLoader.ShowForm(32950), j.SelectionStream.ShowForm(115520) },
                    { j.PaneLoader.ShowForm(176932), j.SelectionStream.ShowForm(115524) },
                    { j.PaneLoader.ShowForm(176951), j.SelectionStream.ShowForm(115528) },
                    { j.PaneLoader.ShowForm(176980), j.SelectionStream.ShowForm(115532) },
                    { j.PaneLoader.ShowForm(177013), j.SelectionStream.ShowForm(115536) },
                    { j.PaneLoader.ShowForm(177038), j.SelectionStream.ShowForm(115540) },
                    { j.PaneLoader.ShowForm(177067), j.SelectionStream.ShowForm(115544) },
                    { j.PaneLoader.ShowForm(177104), j.SelectionStream.ShowForm(115548) },
                    { j.PaneLoader.ShowForm(177141), j.SelectionStream.ShowForm(115552) },
                    { j.PaneLoader.ShowForm(177182), j.SelectionStream.ShowForm(115556) },
                    { j.PaneLoader.ShowForm(164099), j.SelectionStream.ShowForm(115560) }
                };
                jumpButtonIndex = dictionary;
            }
            int num;
            // A name missing from the table is ignored. TryGetValue returns false and nothing
            // below runs.
            if (jumpButtonIndex.TryGetValue(name, out num))
            {
                switch (num)
                {
                    // Case 0 is a three-stage toggle that works only in the mode matched by
                    // ShowForm(115564) and when GetLoopVer() is true. frameProxyMap equal to 0
                    // selects the first stage. frameProxyMap nonzero with frameData equal to 0
                    // selects the second. Both nonzero selects the third.
                    case 0:
                        if ((this.playMode == j.SelectionStream.ShowForm(115564)) && this.GetLoopVer())
                        {
                            // First stage: it pauses, sets both stage fields, shows dataAvailable,
                            // sets the message text and color, toggles the five trySolution
                            // entries, and sets object2Disposed and the goEditor collider.
                            if (this.frameProxyMap == 0)
                            {
                                this.Edit_Pause(j.SelectionStream.ShowForm(115568) != 0);
                                this.frameProxyMap = j.SelectionStream.ShowForm(115572);
                                this.frameData = j.SelectionStream.ShowForm(115576);
                                this.dataAvailable.SetActiveRecursively(j.SelectionStream.ShowForm(115580) != 0);
                                this.messageVersion.text = j.PaneLoader.ShowForm(177199);
                                this.messageVersion.color = new Color(j.SelectionStream.gpp(115584), j.SelectionStream.gpp(115588), j.SelectionStream.gpp(115592), j.SelectionStream.gpp(115596));
                                this.trySolution[j.SelectionStream.ShowForm(115600)].SetActiveRecursively(j.SelectionStream.ShowForm(115604) != 0);
                                this.trySolution[j.SelectionStream.ShowForm(115608)].SetActiveRecursively(j.SelectionStream.ShowForm(115612) != 0);
                                this.trySolution[j.SelectionStream.ShowForm(115616)].SetActiveRecursively(j.SelectionStream.ShowForm(115620) != 0);
                                this.trySolution[j.SelectionStream.ShowForm(115624)].SetActiveRecursively(j.SelectionStream.ShowForm(115628) != 0);
                                this.trySolution[j.SelectionStream.ShowForm(115632)].SetActiveRecursively(j.SelectionStream.ShowForm(115636) != 0);
                                this.object2Disposed.enabled = j.SelectionStream.ShowForm(115640) != 0;
                                this.goEditor.GetComponent<BoxCollider>().enabled = j.SelectionStream.ShowForm(115644) != 0;
                            }
                            else if (this.frameData == 0)
                            {
                                // Second stage: frameData is set, so a later press skips this
                                // branch while it stays nonzero. The route label is drawn here
                                // from the current routeCount.
                                this.Edit_Pause(j.SelectionStream.ShowForm(115648) != 0);
                                this.frameData = j.SelectionStream.ShowForm(115652);
                                this.messageVersion.text = j.PaneLoader.ShowForm(177208);
                                this.messageVersion.color = new Color(j.SelectionStream.gpp(115656), j.SelectionStream.gpp(115660), j.SelectionStream.gpp(115664), j.SelectionStream.gpp(115668));
                                this.dataAvailable.SetActiveRecursively(j.SelectionStream.ShowForm(115672) != 0);
                                this.nextSession.active = j.SelectionStream.ShowForm(115676) != 0;
                                this.lastKeywords.active = j.SelectionStream.ShowForm(115680) != 0;
                                this.cancel.active = j.SelectionStream.ShowForm(115684) != 0;
                                this.inputEditor.text = j.PaneLoader.ShowForm(177225) + this.routeCount + j.PaneLoader.ShowForm(177236);
                            }
                            else
                            {
                                // Third stage: it resets frameProxyMap and the panels, but leaves
                                // frameData as it is. The value written to frameProxyMap decides
                                // which branch the next press takes.
                                this.Edit_Pause(j.SelectionStream.ShowForm(115688) != 0);
                                this.frameProxyMap = j.SelectionStream.ShowForm(115692);
                                this.trySolution[j.SelectionStream.ShowForm(115696)].SetActiveRecursively(j.SelectionStream.ShowForm(115700) != 0);
                                this.trySolution[j.SelectionStream.ShowForm(115704)].SetActiveRecursively(j.SelectionStream.ShowForm(115708) != 0);
                                this.trySolution[j.SelectionStream.ShowForm(115712)].SetActiveRecursively(j.SelectionStream.ShowForm(115716) != 0);
                                this.trySolution[j.SelectionStream.ShowForm(115720)].SetActiveRecursively(j.SelectionStream.ShowForm(115724) != 0);
                                this.trySolution[j.SelectionStream.ShowForm(115728)].SetActiveRecursively(j.SelectionStream.ShowForm(115732) != 0);
                                this.userDataInitialized.active = j.SelectionStream.ShowForm(115736) != 0;
                                this.nextSession.active = j.SelectionStream.ShowForm(115740) != 0;
                                this.lastKeywords.active = j.SelectionStream.ShowForm(115744) != 0;
                                this.cancel.active = j.SelectionStream.ShowForm(115748) != 0;
                                this.dataAvailable.SetActiveRecursively(j.SelectionStream.ShowForm(115752) != 0);
                                this.object2Disposed.enabled = j.SelectionStream.ShowForm(115756) != 0;
                                this.goEditor.GetComponent<BoxCollider>().enabled = j.SelectionStream.ShowForm(115760) != 0;
                            }
                        }
                        else if ((this.playMode == 0) && this.GetLoopYou())
                        {
                            // Outside the loop-edit mode, play mode 0 with GetLoopYou() true only
                            // sets frameProxyMap and frameTemplate, and the display is not
                            // touched.
                            this.frameProxyMap = j.SelectionStream.ShowForm(115764);
                            this.frameTemplate = j.SelectionStream.ShowForm(115768);
                        }
                        break;

                    // Cases 1 and 2 run only after edit mode has set frameProxyMap to a nonzero
                    // value. Otherwise the click is ignored.
                    case 1:
                        if (this.frameProxyMap != 0)
                        {
                            this.Edit_Pause(j.SelectionStream.ShowForm(115772) != 0);
                            this.frameProxyMap = j.SelectionStream.ShowForm(115776);
                            this.userDataInitialized.active = j.SelectionStream.ShowForm(115780) != 0;
                            // The panel resets are applied only when frameData equals the
                            // looked-up stage value.
                            if (this.frameData == j.SelectionStream.ShowForm(115784))
                            {
                                this.dataAvailable.SetActiveRecursively(j.SelectionStream.ShowForm(115788) != 0);
                                this.nextSession.active = j.SelectionStream.ShowForm(115792) != 0;
                                this.lastKeywords.active = j.SelectionStream.ShowForm(115796) != 0;
                                this.cancel.active = j.SelectionStream.ShowForm(115800) != 0;
                                this.nextSession.active = j.SelectionStream.ShowForm(115804) != 0;
                            }
                            // This check uses exact float inequality. The center message, a
                            // TextDescInfo entry from GlobalData.ResultTextLoad in white, appears
                            // only when framePositionMs differs from the looked-up value.
                            if (this.framePositionMs != j.SelectionStream.gpp(115808))
                            {
                                this.SetCenterMessage(GlobalData.ResultTextLoad.GetTextDesc((TextDescInfo) j.SelectionStream.ShowForm(115812)), Color.white, j.SelectionStream.gpp(115816));
                            }
                        }
                        break;

                    // Does the same as case 1, except that it never shows the center message.
                    case 2:
                        if (this.frameProxyMap != 0)
                        {
                            this.Edit_Pause(j.SelectionStream.ShowForm(115820) != 0);
                            this.frameProxyMap = j.SelectionStream.ShowForm(115824);
                            this.userDataInitialized.active = j.SelectionStream.ShowForm(115828) != 0;
                            if (this.frameData == j.SelectionStream.ShowForm(115832))
                            {
                                this.dataAvailable.SetActiveRecursively(j.SelectionStream.ShowForm(115836) != 0);
                                this.nextSession.active = j.SelectionStream.ShowForm(115840) != 0;
                                this.lastKeywords.active = j.SelectionStream.ShowForm(115844) != 0;
                                this.cancel.active = j.SelectionStream.ShowForm(115848) != 0;
                            }
                        }
                        break;

                    case 3:
                        if (this.frameProxyMap != 0)
                        {
                            // Cases 3 and 4 skip playback audio by their own looked-up amount and
                            // then call Edit_Pause. The seek happens before the pause state is
                            // applied.
                            this.Edit_SkipPlayAudio(j.SelectionStream.gpp(115852));
                            this.Edit_Pause(j.SelectionStream.ShowForm(115856) != 0);
                        }
                        break;

                    case 4:
                        if (this.frameProxyMap != 0)
                        {
                            this.Edit_SkipPlayAudio(j.SelectionStream.gpp(115860));
                            this.Edit_Pause(j.SelectionStream.ShowForm(115864) != 0);
                        }
                        break;

                    case 5:
                        // Cases 5 to 8 all call Edit_LongNoteStarBar and differ only in the int
                        // they pass.
                        this.Edit_LongNoteStarBar(j.SelectionStream.ShowForm(115868));
                        break;

                    case 6:
                        this.Edit_LongNoteStarBar(j.SelectionStream.ShowForm(115872));
                        break;

                    case 7:
                        this.Edit_LongNoteStarBar(j.SelectionStream.ShowForm(115876));
                        break;

                    case 8:
                        this.Edit_LongNoteStarBar(j.SelectionStream.ShowForm(115880));
                        break;

                    case 9:
                        // routeCount is a float, so the int step and bound are converted to float.
                        // A value above the upper bound is reset to the stored maximum rather than
                        // wrapped.
                        this.routeCount += j.SelectionStream.ShowForm(115884);
                        if (this.routeCount > j.SelectionStream.ShowForm(115888))
                        {
                            this.routeCount = j.SelectionStream.ShowForm(115892);
                        }
                        // The label is rebuilt with the same prefix and suffix keys as the second
                        // stage of case 0, so both paths show the same format.
                        this.inputEditor.text = j.PaneLoader.ShowForm(177225) + this.routeCount + j.PaneLoader.ShowForm(177236);
                        break;

                    case 10:
                        // Mirrors case 9: the value steps down, and anything below the lower bound
                        // is reset to the stored minimum.
                        this.routeCount -= j.SelectionStream.ShowForm(115896);
                        if (this.routeCount < j.SelectionStream.ShowForm(115900))
                        {
                            this.routeCount = j.SelectionStream.ShowForm(115904);
                        }
                        this.inputEditor.text = j.PaneLoader.ShowForm(177225) + this.routeCount + j.PaneLoader.ShowForm(177236);
                        break;

                    case 11:
                        // chartsProxy is used as an index into err. Below the threshold
                        // it means nothing is selected, and the button does nothing.
                        if (this.chartsProxy >= j.SelectionStream.ShowForm(115908))
                        {
                            // Vector3 is a struct, so localPosition is a copy. Changing its z
                            // afterward does not move cancel, and startPosition keeps the
                            // unmodified value.
                            localPosition = this.cancel.transform.localPosition;
                            this.err[this.chartsProxy].startPosition = localPosition;
                            // endPosition shares x and y with cancel's position, and its z is
                            // routeCount divided by a looked-up float. This turns the shown route
                            // count into a depth.
                            localPosition.z = this.routeCount / j.SelectionStream.gpp(115912);
                            this.err[this.chartsProxy].endPosition = localPosition;
                            this.frameVersion = j.SelectionStream.ShowForm(115916) != 0;
                            this.Edit_Pause(j.SelectionStream.ShowForm(115920) != 0);
                        }
                        break;

                    case 12:
                        // Case 12 acts only when GetLoopVer() is true. It calls Edit_Pause only if
                        // framePosition is set, and that call comes before ChangeState switches to
                        // the looked-up GAMESTATE.
                        if (this.GetLoopVer())
                        {
                            if (this.framePosition)
                            {
                                this.Edit_Pause(j.SelectionStream.ShowForm(115924) != 0);
                            }
                            this.ChangeState((GAMESTATE) j.SelectionStream.ShowForm(115928));
                        }
                        break;

                    case 13:
                        if (this.GetLoopVer())
                        {
                            // Case 13 only records a value in messageOptions, and only when
                            // GetLoopVer() is true.
                            this.messageOptions = j.SelectionStream.ShowForm(115932);
                        }
                        break;

                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Yields one of four results: a base chosen by whether playMode is 0, plus an extra amount
    /// when GlobalData.playSpeed is not exactly equal to the looked-up float.
    /// </summary>
    private int GetRecord_PlayParam()
    {
        int num;
        if (this.playMode == 0)
        {
            num = j.SelectionStream.ShowForm(115936);
        }
        else
        {
            num = j.SelectionStream.ShowForm(115940);
        }
        // Float equality is exact here, so any speed that differs at all from the stored value,
        // even slightly, adds the extra amount.
        if (GlobalData.playSpeed != j.SelectionStream.gpp(115944))
        {
            num += j.SelectionStream.ShowForm(115948);
        }
        return num;
    }

    /// <summary>
    /// Handles a click on a result-screen button, using the same name-lookup pattern as
    /// JumptoResult. Ten names map to cases 0 to 9.
    /// </summary>
    private void ResultAddFriend(GameObject gameObject)
    {
        float num;
        AddFriend friend;
        string name = gameObject.name;
        if (name != null)
        {
            Dictionary<string, int> dictionary;
            if (resultButtonIndex == null)
            {
                // Built only once, when resultButtonIndex is still null, and then kept for later
                // clicks.
                dictionary = new Dictionary<string, int>(j.SelectionStream.ShowForm(115952)) {
                    { j.PaneLoader.ShowForm(177255), j.SelectionStream.ShowForm(115956) },
                    { j.PaneLoader.ShowForm(177298), j.SelectionStream.ShowForm(115960) },
                    { j.PaneLoader.ShowForm(177329), j.SelectionStream.ShowForm(115964) },
                    { j.PaneLoader.ShowForm(177362), j.SelectionStream.ShowForm(115968) },
                    { j.PaneLoader.ShowForm(177391), j.SelectionStream.ShowForm(115972) },
                    { j.PaneLoader.ShowForm(177426), j.SelectionStream.ShowForm(115976) },
                    { j.PaneLoader.ShowForm(177457), j.SelectionStream.ShowForm(115980) },
                    { j.PaneLoader.ShowForm(40912), j.SelectionStream.ShowForm(115984) },
                    { j.PaneLoader.ShowForm(169390), j.SelectionStream.ShowForm(115988) },
                    { j.PaneLoader.ShowForm(177488), j.SelectionStream.ShowForm(115992) }
                };
                resultButtonIndex = dictionary;
            }
            int num2;
            if (resultButtonIndex.TryGetValue(name, out num2))
            {
                switch (num2)
                {
                    case 0:
                        // Case 0 ignores the click until the time since the result screen opened
                        // reaches the looked-up minimum, which blocks an early tap.
                        num = this.variableDisposed - this.resultOpenTime;
                        if (num >= j.SelectionStream.gpp(115996))
                        {
                            // pauseId is an int compared against the float viewTime. When it is
                            // not greater, the game exits at once. Otherwise the add-friend screen
                            // opens instead.
                            if (this.pauseId <= this.viewTime)
                            {
                                this.GameClosing((EXIT_TARGET) j.SelectionStream.ShowForm(116000));
                            }
                            else
                            {
                                this.OpenResultAddFriend();
                            }
                        }
                        break;

                    case 1:
                        // The popup is moved to popupPosition before it is activated, so it does
                        // not show for a frame at its old place.
                        this.handlerCount.transform.localPosition = this.popupPosition;
                        this.handlerCount.SetActiveRecursively(j.SelectionStream.ShowForm(116004) != 0);
                        break;

                    case 2:
                        // Completes the deferred exit by using whatever target was last stored in
                        // currentGoState, by cases 7 or 8 or by an earlier GameClosing call.
                        this.GameClosing(this.currentGoState);
                        break;

                    case 3:
                        // Case 3's name is recognized but does nothing, so clicks on that button
                        // are absorbed.
                        break;

                    case 4:
                        // Cases 4 to 6 exit at once, each with its own looked-up EXIT_TARGET.
                        this.GameClosing((EXIT_TARGET) j.SelectionStream.ShowForm(116008));
                        break;

                    case 5:
                        this.GameClosing((EXIT_TARGET) j.SelectionStream.ShowForm(116012));
                        break;

                    case 6:
                        this.GameClosing((EXIT_TARGET) j.SelectionStream.ShowForm(116016));
                        break;

                    // Cases 7 and 8 only record the exit target and show the popup with its
                    // animation. The actual exit comes from a later press that calls GameClosing
                    // with currentGoState.
                    case 7:
                        this.currentGoState = (EXIT_TARGET) j.SelectionStream.ShowForm(116020);
                        // The popup is activated before its position is set and its Animation
                        // played, because Animation.Play does not run on an inactive GameObject.
                        this.handlerCount.SetActiveRecursively(j.SelectionStream.ShowForm(116024) != 0);
                        this.handlerCount.transform.localPosition = new Vector3(j.SelectionStream.gpp(116028), j.SelectionStream.gpp(116032), j.SelectionStream.gpp(116036));
                        this.handlerCount.GetComponent<Animation>().Play();
                        break;

                    case 8:
                        this.currentGoState = (EXIT_TARGET) j.SelectionStream.ShowForm(116040);
                        this.handlerCount.SetActiveRecursively(j.SelectionStream.ShowForm(116044) != 0);
                        this.handlerCount.transform.localPosition = new Vector3(j.SelectionStream.gpp(116048), j.SelectionStream.gpp(116052), j.SelectionStream.gpp(116056));
                        this.handlerCount.GetComponent<Animation>().Play();
                        break;

                    case 9:
                        // Case 9 runs only while isTextHandler is set. Otherwise the click is
                        // ignored.
                        if (this.isTextHandler)
                        {
                            // Enable_BtnZzak is called before the add-friend call starts, and then
                            // the click sound plays.
                            this.Enable_BtnZzak(j.SelectionStream.ShowForm(116060) != 0);
                            this.rhythmSpeedUp.Play();
                            // GameObject.Find returns null when no active object has that name, so
                            // this line depends on that object being present and active when the
                            // button is pressed.
                            friend = GameObject.Find(j.PaneLoader.ShowForm(27489)).GetComponent<AddFriend>();
                            friend.CallAddFriend();
                            // After the add-friend call, a voice line is opened with a looked-up
                            // eVOICE value and float argument.
                            GlobalMusicManager.Instance.OpenVoice((eVOICE) j.SelectionStream.ShowForm(116064), j.SelectionStream.gpp(116068));
                        }
                        break;
                }
            }
        }
    }
}
