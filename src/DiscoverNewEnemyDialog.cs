/*
 * Dialog for a newly discovered enemy. Initialize shows the share controls only when the network
 * is reachable, sets up the name sprite and the animation, and swaps the enemy into the shared
 * DebuSNSButtonModifier.currentMetadata after saving the previous value. Close puts the saved
 * value back, raises onClose and destroys the dialog, so Initialize must run first or Close
 * restores a null.
 */
using System;

using UnityEngine;

public class DiscoverNewEnemyDialog : MonoBehaviour {
    /// <summary>
    /// Starting with an empty handler lets Close invoke the event without a null check.
    /// </summary>
    public event Action onClose = () => { };

    const string GrilSpriteFrontName = "label_name_";

    public CharacterAnimator animator;
    public UILabel titleLabel;
    public UILabel displayNameLabel;
    public UILabel bodyLabel;
    public UISprite GrilName;

    public GameObject SNS;
    public GameObject ShareText;

    public EnemyMetadata _metadata;

    CharacterMetadata metadataBox;


    public void Initialize(EnemyMetadata metadata) {

        GameObject noticeNotice = GameObject.FindGameObjectWithTag("newDialogRemote");
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            SNS.SetActive(true);
            ShareText.SetActive(true);
        }
        else
        {
            SNS.SetActive(false);
            ShareText.SetActive(false);
        }


        _metadata = metadata;
        // For example, "irie" gives the sprite name "label_name_irie".
        GrilName.spriteName = GrilSpriteFrontName + _metadata.grilName_English;
        GrilName.MakePixelPerfect();
        // The scale is set after MakePixelPerfect, so the sprite ends at four times its
        // pixel-perfect size.
        GrilName.transform.localScale = Vector3.one * 4;

        if (_metadata.grilName_English == "irie")
        {
            GrilName.transform.localPosition = new Vector3(-570, GrilName.transform.localPosition.y, GrilName.transform.localPosition.z);
        }


        // Keep the previous shared metadata so Close can restore it.
        metadataBox = DebuSNSButtonModifier.currentMetadata;
        DebuSNSButtonModifier.currentMetadata = _metadata;
        animator.characterMetadata = _metadata;
        AnimationInfo info = null;

        // The checker's Status decides whether the "Damage" or the "Stand" animation plays.
        if (Linker.Get<AdultRemoteChecker>().Status)
        {
            info = animator.PlayAnimation("Damage", false , 1.0f);
        }
        else
        {
            info = animator.PlayAnimation("Stand", false, 1.0f);
        }
        
        // When PlayAnimation returns null, the atlas is cleared before the sprite is resized.
        if (info == null) { animator.spriteAnimator.Sprite.atlas = null; }
        animator.spriteAnimator.Sprite.MakePixelPerfect();
        titleLabel.text = metadata.GirlMoji();
    }

    public void Close() {
        DebuSNSButtonModifier.currentMetadata = metadataBox;
        this.onClose();
        Destroy(gameObject);
    }
}
