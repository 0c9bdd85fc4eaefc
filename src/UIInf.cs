/*
 * UI hooks for alert tips, named panels with an optional depth, and note panels.
 */
using UnityEngine;

public interface  UIInf 
{
	void ShowAlertTip(string message);
	GameObject getPanel(string panelName);
    void ShowPanel(string panelName, int depth = 0);
	void showNotePanel(NOTE_FROM from, NOTE_REASON reason, string data="");
}
