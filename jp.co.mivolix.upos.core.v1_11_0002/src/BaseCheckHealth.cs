/*
 * Declares a health-check dialog contract: it sets the title, message, text field and action
 * button, shows or destroys the dialog, records completion or an exception, and registers or
 * removes an action callback.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002
{
	public interface BaseCheckHealth
	{
		// interface method
		void SetTitle(string strTitle);
		void SetActionButtonText(string strTitle);
		void SetMessage(string strMessage);
		void SetTextField(string strText);
		void SetActionButtonVisible(bool bVisible);
		string GetResultString();
		Exception GetException();
		void ShowHealthDialog();
		void DestroyDialog();
		void SetComplete();
		void SetError(Exception objException);
		void AddActionCallback(CheckHealthCallback callback);
		void RemoveActionCallback();
	}
}
