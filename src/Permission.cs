/*
 * Obtains Android write-storage permission before sharing, but shares in every outcome except a
 * one-time denial. OpenPermissionPopup shows a native dialog when permission is missing: its
 * accept button calls AskWritePermission, which requests the permission, and its other button
 * shares at once. Results arrive through AndroidNativeActivity events that are subscribed in
 * OnEnable and removed in OnDisable: granted or denied forever shares, while denied once reopens
 * the dialog.
 */
using UnityEngine;

public class Permission : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the first instance; later instances leave it unchanged.
    /// </summary>
    public static Permission Instance;

    #region Init

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    #endregion

    #region Life-Cycle

    /// <summary>
    /// Subscribed only while enabled, so permission results that arrive while the component is
    /// disabled are not handled.
    /// </summary>
    private void OnEnable()
    {
        AndroidNativeActivity.OnPermissionGranted += OnPermissionGranted;
        AndroidNativeActivity.OnPermissionDeniedOnce += OnPermissionDenied;
        AndroidNativeActivity.OnPermissionDeniedForever += OnPermissionDeniedForever;
    }

    private void OnDisable()
    {
        AndroidNativeActivity.OnPermissionGranted -= OnPermissionGranted;
        AndroidNativeActivity.OnPermissionDeniedOnce -= OnPermissionDenied;
        AndroidNativeActivity.OnPermissionDeniedForever -= OnPermissionDeniedForever;
    }
    #endregion

    #region Window-Dialog

    public void OpenPermissionPopup()
    {
        if (!AndroidNativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            string negativeBtnText = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.share_anyway));
            string positiveBtnText = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.accept));
            string title = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.access_permission));
            string message = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.needs_read_write));
            AndroidNativeActivity.ShowAndroidAlertDialog(title, message, positiveBtnText, negativeBtnText, () => {
                AskWritePermission();
            }, () => {
                Share();
            });
        }
        else
        {
            Share();
        }
    }

    public void AskWritePermission()
    {
        if (!AndroidNativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            AndroidNativeActivity.RequestPremission(AndroidPermission.WRITE_EXTERNAL_STORAGE);
        }
        else
        {
            Share();
        }
    }
    #endregion

    #region Permission-Delegates

    private void OnPermissionGranted(string permission)
    {
        Share();
    }

    private void OnPermissionDenied(string permission)
    {
        // A one-time denial loops back to the explanatory dialog, which still lets the player
        // share without the permission.
        OpenPermissionPopup();
    }

    private void OnPermissionDeniedForever(string permission)
    {
        Share();
    }
    #endregion

    /// <summary>
    /// Passes the localized title and download message to SocialService.
    /// </summary>
    public void Share()
    {
        SocialService.Instance.Share(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.shared_title)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.download_this_amazing_game)));
    }


}
