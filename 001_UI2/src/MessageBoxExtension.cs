/*
 * Shows a fatal network-error popup whose OK button and close path both quit the application.
 */
using UI2.Common;
using UnityEngine;

public static class MessageBoxExtension
{
    public static void OpenNetworkError(this MessageBox messageBox, string errorMessage)
    {
        Debug.LogError(errorMessage);

        messageBox.AddButton(
            Localizing.Instance.GetValue("UI.MessageBox.OK"),
            () => 
            {
                Application.Quit();
            });

        // The OK button closes through MessageBox.Action, which skips OnCloseButtonClick, so
        // quitting has to be wired to both paths.
        messageBox.OnCloseButtonClick += () => 
        {
            Application.Quit();
        };

        messageBox.Open(
            string.Empty,
            Localizing.Instance.GetValue("UI.RunErrors.NetworkError")
            );

        messageBox.FloatOnTop();
    }
}
