using System.Collections.Generic;
using UnityEngine;

// The Dataspin object's tape: a report the server did not take (DataspinManager.SaveRequest sends addRequest with its
// URL) is kept in CryptoPlayerPrefs "tape", one URL a line, so it survives a restart. openTape (sent once the balance
// is read, so the server answers) plays the tape back one request at a time through executeRequestFromTape; the
// answer removeRequest(index) drops a request the server took, reportUnsuccesfulRequest keeps it and goes on.
public class DataspinTape : MonoBehaviour
{
	public int playing = -1;

	List<string> Tape()
	{
		string tape = CryptoPlayerPrefs.GetString("tape", "");
		return tape == "" ? new List<string>() : new List<string>(tape.Split('\n'));
	}

	void Save(List<string> tape)
	{
		if (tape.Count == 0) CryptoPlayerPrefs.DeleteKey("tape");
		else CryptoPlayerPrefs.SetString("tape", string.Join("\n", tape.ToArray()));
	}

	public void addRequest(string url)
	{
		List<string> tape = Tape();
		tape.Add(url);
		Save(tape);
		Debug.Log("tape: request saved (" + tape.Count + " on tape)");
	}

	public void openTape()
	{
		if (playing < 0) Play(0);
	}

	void Play(int index)
	{
		List<string> tape = Tape();
		playing = index < tape.Count ? index : -1;
		if (playing >= 0) gameObject.SendMessage("executeRequestFromTape", new string[] { index.ToString(), tape[index] });
	}

	public void removeRequest(int index)
	{
		List<string> tape = Tape();
		tape.RemoveAt(index);
		Save(tape);
		Play(index);
	}

	public void reportUnsuccesfulRequest()
	{
		Play(playing + 1);
	}
}
