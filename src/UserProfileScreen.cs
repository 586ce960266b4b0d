/*
 * Profile screen that keeps the welcome texts, balance texts and avatar images in step with
 * UserStatics and runs the edit-avatar and change-password flows. Opening the edit panel selects
 * the AvatarItem matching the stored avatar id. The update button sends the selected id and, on
 * success, copies it and its sprite into UserStatics. Changing the password validates three
 * fields, encrypts the old and then the new password one after the other, and sends both encrypted
 * values.
 */
using System;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UserProfileScreen : MonoBehaviour
{
    public Text[] usernameTexts;
    public Text[] balanceTexts;
    public Image[] avatarImages;


    public Panel changePassPanel;
    public InputField oldPassField;
    public InputField newPassField1;
    public InputField newPassField2;
    public Button changePassButton;

    /// <summary>
    /// Set by the first encryption callback and read after the second, which is why the two
    /// encryption requests are chained rather than started together.
    /// </summary>
    string encryptedOldPass;
    string encryptedNewPass;


    public Panel editProfilePanel;
    public InputField usernameField;
    public Button updateProfileButton;
    public AvatarItem[] avatars;

    // ==========
    void OnEnable()
    {
        UserStatics.username.Updated += UpdateElements;
        UserStatics.realMoney.Updated += UpdateElements;
        UserStatics.avatarSprite.Updated += UpdateElements;

        // Filled once on enable so the texts show current values before any Updated event arrives.
        UpdateElements();

        // change passwords ==========
        if (changePassPanel != null)
            changePassPanel.Activated += OnChangePassPopupOpen;

        if (changePassButton != null)
            changePassButton.onClick.AddListener(ChangePassword);
        // =================================

        // edit profile ==========
        if (editProfilePanel != null)
            editProfilePanel.Activated += OnEditProfilePanelOpen;

        if (updateProfileButton != null)
            updateProfileButton.onClick.AddListener(OnUpdateProfileButtonClick);
        // =================================
    }

    void OnDisable()
    {
        UserStatics.username.Updated -= UpdateElements;
        UserStatics.realMoney.Updated -= UpdateElements;
        UserStatics.avatarSprite.Updated -= UpdateElements;


        // change passwords ==========
        if (changePassPanel != null)
            changePassPanel.Activated -= OnChangePassPopupOpen;

        if (changePassButton != null)
            changePassButton.onClick.RemoveListener(ChangePassword);
        // =================================

        // edit profile ==========
        if (editProfilePanel != null)
            editProfilePanel.Activated -= OnEditProfilePanelOpen;

        if (updateProfileButton != null)
            updateProfileButton.onClick.RemoveListener(OnUpdateProfileButtonClick);
        // =================================
    }

    void UpdateElements()
    {
        for (int i = 0; i < usernameTexts.Length; i++)
            usernameTexts[i].text = "Welcome " + UserStatics.username.Value;

        for (int i = 0; i < balanceTexts.Length; i++)
            balanceTexts[i].text = UserStatics.realMoney.Value.ToString();

        for (int i = 0; i < avatarImages.Length; i++)
        {
            avatarImages[i].sprite = UserStatics.avatarSprite.Value;
        }
    }

    // === Edit Profile ==========
    void OnEditProfilePanelOpen()
    {
        for (int i = 0; i < avatars.Length; i++)
        {
            // If no item matches the stored id, nothing is selected here and
            // AvatarItem.selectedItem keeps whatever was selected before, since it is static.
            if (avatars[i].Id == UserStatics.avatarId.Value)
            {
                avatars[i].Select();
            }
        }
    }

    void OnUpdateProfileButtonClick()
    {
        // Sends nothing until an avatar is selected; selectedItem is static and null until some item
        // has been selected.
        if (AvatarItem.selectedItem == null)
            return;
        GameHandlers.User.EditProfileInfo(AvatarItem.selectedItem.Id, OnEditProfile, OnEditProfileFail);
        LoadingIndicator.StaticInstance.AddProccess("editPro", LoadingIndicator.LoadingMessage.HIDDEN);
    }

    void OnEditProfile(SFSObject dataObj, Room room)
    {
        LoadingIndicator.StaticInstance.RemoveProccess("editPro");

        // selectedItem is read again when the reply arrives, so a selection changed while the
        // request was pending is the one stored.
        UserStatics.avatarId.Value = AvatarItem.selectedItem.Id;
        // The sprite is taken from the selected item's image rather than looked up again by id.
        UserStatics.avatarSprite.Value = AvatarItem.selectedItem.image.sprite;

        editProfilePanel.Deactivate();
    }

    void OnEditProfileFail(string error)
    {
        LoadingIndicator.StaticInstance.RemoveProccess("editPro");
        Toast.Show("Failed to update.");
    }
    // =================================

    // === Change Password ==========
    void OnChangePassPopupOpen()
    {
        ClearPassFields();
    }

    public void ChangePassword()
    {
        // Checks run in order and stop at the first failure. For example, old "abcd", new "abcd"
        // and confirm "abcd" pass the empty, length and match checks, then fail on "New password
        // can't be same as old one".
        if (string.IsNullOrEmpty(oldPassField.text) || string.IsNullOrEmpty(newPassField1.text) || string.IsNullOrEmpty(newPassField2.text))
        {
            Toast.Show("Field can't be empty");
            return;
        }

        if (!Validation.HasLengthBetween(oldPassField.text, 4, 12))
        {
            Toast.Show("Old Password Length should 4-12 characters");
            return;
        }

        if (!Validation.HasLengthBetween(newPassField1.text, 4, 12))
        {
            Toast.Show("New Password Length should 4-12 characters");
            return;
        }

        // string.Equals is ordinal and case-sensitive, so "Pass1" and "pass1" do not match.
        if (!newPassField1.text.Equals(newPassField2.text))
        {
            Toast.Show("Confirm Password did not match");
            return;
        }

        if (newPassField1.text.Equals(oldPassField.text))
        {
            Toast.Show("New password can't be same as old one");
            return;
        }

        new WebServices.PasswordEncryption(oldPassField.text, OnOldPassEncrypt, OnPassChangeFail);
        LoadingIndicator.StaticInstance.AddProccess("ChangePassword", LoadingIndicator.LoadingMessage.HIDDEN);
    }

    void OnOldPassEncrypt(string pass)
    {
        encryptedOldPass = pass;
        // newPassField2 is encrypted here; it equals newPassField1 by the earlier check.
        new WebServices.PasswordEncryption(newPassField2.text, OnNewPassEncrypt, OnPassChangeFail);
    }

    void OnNewPassEncrypt(string pass)
    {
        encryptedNewPass = pass;
        // A failure in either encryption or in the server call ends in OnPassChangeFail, which
        // removes the loading entry but leaves the fields filled.
        GameHandlers.User.ChangePassword(encryptedOldPass, encryptedNewPass, OnChangePassword, OnPassChangeFail);
    }

    void OnChangePassword(SFSObject dataObject, Room room)
    {
        LoadingIndicator.StaticInstance.RemoveProccess("ChangePassword");
        // Fields are cleared on success and each time the panel opens, so typed passwords do not
        // stay in the inputs.
        ClearPassFields();
        changePassPanel.Deactivate();

        Popup.Show("Success!", "Password updated successfully", "Ok", Popup.Dismiss);
    }

    void OnPassChangeFail(string error)
    {
        LoadingIndicator.StaticInstance.RemoveProccess("ChangePassword");
        Toast.Show("Failed to update password.");
    }

    public void ClearPassFields()
    {
        oldPassField.text = string.Empty;
        newPassField1.text = string.Empty;
        newPassField2.text = string.Empty;
    }
    // =================================
}
