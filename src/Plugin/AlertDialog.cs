/*
 * Builds and drives an Android alert dialog from Unity by creating a Java wrapper object and
 * forwarding each setter and lifecycle call to it by method name. The same C# object is handed to
 * the wrapper as its Java event interface, so button clicks on the Java side come back through the
 * private onClick methods, which then fire the public Action fields. Every forwarding call is
 * skipped when the wrapper object is null.
 */
using System;
using UnityEngine;

namespace Plugin
{
	public class AlertDialog: AndroidJavaProxy
	{
		private static readonly string CLASS = Plugin.PAKAGE + "Wrappers.AlertDialogWrapper"; 
		
		/// <summary>
		/// Raised on the matching button click; left null, the click is simply ignored.
		/// </summary>
		public Action OnClickButtonPositive = null;
		public Action OnClickButtonNegative = null;
		public Action OnClickButtonNeutral = null;
		
		protected AndroidJavaObject m_jo_alertdialog = null;
		
		public AlertDialog():base(Plugin.PAKAGE + "Wrappers.IAlertDialogEvents")
		{
			// Passing this registers the proxy as the wrapper's listener; the activity comes from
			// the Plugin singleton, which resolves it on first use.
			m_jo_alertdialog = new AndroidJavaObject(CLASS, this, Plugin.Instance.ActivityContext);
		}
		
		public void setNegativeButton(string text)
		{
			if(m_jo_alertdialog != null)
			{
				m_jo_alertdialog.Call("setNegativeButton", text);
			}
		}
		
		public void setPositiveButton(string text)
		{
			if(m_jo_alertdialog != null)
			{
				m_jo_alertdialog.Call("setPositiveButton", text);
			}
		}
		
		public void setNeutralButton(string text)
		{
			if(m_jo_alertdialog != null)
			{
				m_jo_alertdialog.Call("setNeutralButton", text);
			}
		}
		
		public void setTitle(string title)
		{
			if(m_jo_alertdialog != null)
			{
				m_jo_alertdialog.Call("setTitle", title);
			}
		}
		
		public void setMessage(string message)
		{
			if(m_jo_alertdialog != null)
			{
				m_jo_alertdialog.Call("setMessage", message);
			}
		}
		
		public void setCancelable(bool cancelable)
		{
			if(m_jo_alertdialog != null)
			{
				m_jo_alertdialog.Call("setCancelable", cancelable);
			}
		}
		
		public void create()
		{
			if(m_jo_alertdialog != null)
			{
				m_jo_alertdialog.Call("create");
			}
		}
		
		public void show()
		{
			if(m_jo_alertdialog != null)
			{
				m_jo_alertdialog.Call("show");
			}
		}
		
		public void dismiss()
		{
			if(m_jo_alertdialog != null)
			{
				m_jo_alertdialog.Call("dismiss");
			}
		}
		
		public void cancel()
		{
			if(m_jo_alertdialog != null)
			{
				m_jo_alertdialog.Call("cancel");
			}
		}
		
		/// <summary>
		/// Reached by name through the proxy when the Java side reports a positive-button click.
		/// </summary>
		private void onClickButtonPositive()
		{
			if(OnClickButtonPositive != null)
			{
				OnClickButtonPositive();
			}
		}
		
		private void onClickButtonNegative()
		{
			if(OnClickButtonNegative != null)
			{
				OnClickButtonNegative();
			}
		}
		
		private void onClickButtonNeutral()
		{
			if(OnClickButtonNeutral != null)
			{
				OnClickButtonNeutral();
			}
		}
	}
}
