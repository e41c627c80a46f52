// Stand-in for the plugin's Java com.plugin.Wrappers.AlertDialogWrapper: a dialog that prints
// itself when shown. press(...) stands for the user tapping one of its buttons.
using System;
using android.content;
using UnityEngine;

namespace com.plugin.Wrappers
{
	public class AlertDialogWrapper
	{
		/// <summary>
		/// The dialog on screen, or null.
		/// </summary>
		public static AlertDialogWrapper Showing;

		readonly AndroidJavaProxy m_events;
		public string Title, Message, Positive, Negative, Neutral;
		public bool Cancelable = true;
		public bool Created;

		public AlertDialogWrapper(AndroidJavaProxy events, Context ctx)
		{
			m_events = events;
		}

		public void setTitle(string title) { Title = title; }
		public void setMessage(string message) { Message = message; }
		public void setPositiveButton(string text) { Positive = text; }
		public void setNegativeButton(string text) { Negative = text; }
		public void setNeutralButton(string text) { Neutral = text; }
		public void setCancelable(bool cancelable) { Cancelable = cancelable; }
		public void create() { Created = true; }

		public void show()
		{
			Showing = this;
			Console.WriteLine("[dialog] " + Title + ": " + Message + " [" + Positive + "] [" + Negative + "] [" + Neutral + "]");
		}

		public void dismiss()
		{
			if (Showing == this)
				Showing = null;
		}

		public void cancel()
		{
			if (Cancelable)
				dismiss();
		}

		/// <summary>
		/// The user taps "Positive", "Negative" or "Neutral": the dialog closes and tells its listener.
		/// </summary>
		public void press(string button)
		{
			dismiss();
			m_events.Invoke("onClickButton" + button, new object[0]);
		}
	}
}
