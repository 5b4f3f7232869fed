// Stand-in for Prime31's Etcetera Android plug-in. The phone's dialogs and mail app are not here: each
// call logs what it was given and keeps it for a test to read. The gallery is a folder under
// persistentDataPath.
using System.IO;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		// Not the plug-in's: the progress dialog showing (null when hidden), the last alert and the last e-mail.
		public static string[] progressDialog, lastAlert, lastEmail;

		public static void showProgressDialog(string title, string message)
		{
			progressDialog = Show("progress dialog", title, message);
		}

		public static void hideProgressDialog()
		{
			progressDialog = null;
		}

		public static void showAlert(string title, string message, string positiveButton)
		{
			lastAlert = Show("alert", title, message, positiveButton);
		}

		public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
		{
			lastEmail = Show("e-mail", toAddress, subject, text, attachmentFilePath);
		}

		// Copies the file into the gallery under that title; false when the file is missing.
		public static bool saveImageToGallery(string pathToPhoto, string title)
		{
			if (!File.Exists(pathToPhoto))
				return false;
			string gallery = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Gallery")).FullName;
			File.Copy(pathToPhoto, Path.Combine(gallery, title), true);
			return true;
		}

		static string[] Show(string what, params string[] texts)
		{
			Debug.Log("Etcetera " + what + ": " + string.Join(" | ", texts));
			return texts;
		}
	}
}
