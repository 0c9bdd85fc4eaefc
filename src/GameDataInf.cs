/*
 * Contract for a note panel, keyed by its source and reason; data defaults to empty.
 */
using UnityEngine;

public interface GameDataInf
{
	void showNotePanel( NOTE_FROM from, NOTE_REASON reason, string data="");
}

public enum NOTE_REASON
{
	NO_NET,
}
public enum NOTE_FROM
{
	GET_CD_KEY,
	OPEN_RANK,
	GET_RANK_DATA,
	OPEN_GAME_CENTER,
}
