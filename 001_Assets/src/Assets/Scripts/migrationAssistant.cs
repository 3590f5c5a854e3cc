/*
 * Moves saved progress between installs through a text file in the folder above the app's
 * persistent data directory. Run is a coroutine whose branch depends on status. With "wpisz" it
 * writes a header line, the device identifier and one line per stat or level, using WriteToData
 * for PlayerPrefs keys and CryptoWriteToData for CryptoPlayerPrefs keys. With "wczytaj" it reads
 * that file back into the same keys, but only once. The order of written lines must match the
 * indexes read back, and progress or errors are shown in the migrationInfo label on the migration
 * panel.
 */
using System.Collections;
using UnityEngine;

public class migrationAssistant : MonoBehaviour {
	
	public int index;
	
	public string status;
	
	public string path;
	
	public string sciezka;
	
	public string data;
	
	public string[] dataRead;
	
	public UILabel migrationInfo;
	
	public virtual IEnumerator Run() {
		if(status == "wpisz"){
			path = Application.persistentDataPath;
			// The folder is everything before the first "com." in persistentDataPath, so a path
			// like "X/com.y/files" gives sciezka "X/"; without "com." the coroutine ends and
			// writes nothing.
			index = path.IndexOf("com.");
			if(index == -1) { print("index -1, .com not found"); yield break; }
			sciezka = path.Substring(0, index);
			Debug.Log(sciezka);
			data = "voxel rush migration assistant";
			data += "\n";
			data += SystemInfo.deviceUniqueIdentifier.ToString();
			data += "\n";
			// The line order is fixed: 0 is the header, 1 the device id, 2 cash, 3 to 7 the totals
			// and 8 to 15 the levels, and the reader looks fields up by these positions.
			data += CryptoWriteToData("cash");
			yield return new WaitForSeconds(0.1f);
			data += WriteToData("total_score");
			data += WriteToData("total_plays");
			data += WriteToData("total_distance");
			data += WriteToData("time_played");
			data += WriteToData("total_misses");
			data += CryptoWriteToData("immune_level");
			yield return new WaitForSeconds(0.1f);
			data += CryptoWriteToData("slowmo_level");
			yield return new WaitForSeconds(0.1f);
			data += CryptoWriteToData("freq_level");
			yield return new WaitForSeconds(0.1f);
			data += CryptoWriteToData("points_level");
			yield return new WaitForSeconds(0.1f);
			data += CryptoWriteToData("accel_level");
			yield return new WaitForSeconds(0.1f);
			data += CryptoWriteToData("rebirth_level");
			yield return new WaitForSeconds(0.1f);
			data += CryptoWriteToData("event_f_level");
			yield return new WaitForSeconds(0.1f);
			data += CryptoWriteToData("event_b_level");
			yield return new WaitForSeconds(0.1f);
			// This string is appended after the last level line, and the reader uses nothing past
			// index 15.
			data += PlayerPrefs.GetString("hello_cheater");
			print(data);
			// WriteAllText replaces any earlier file at this path.
			System.IO.File.WriteAllText(sciezka + "VR_migration.txt", data);
			print("wrting ended");
		}
		else {
			if(status == "wczytaj") {
				// A stored 1 under "migrated" means the import has already run; it is set only
				// after every field has been copied.
				if(CryptoPlayerPrefs.GetInt("migrated") == 0) {
					path = Application.persistentDataPath;
					index = path.IndexOf("com.");
					if(index != -1) {
						sciezka = path.Substring(0, index);
						if(System.IO.File.Exists(sciezka + "VR_migration.txt")) {
							print("migration file detected. Reading...");
							((UIPanel)GameObject.Find("migration_panel").GetComponent(typeof(UIPanel))).enabled = true;
							TweenAlpha.Begin(GameObject.Find("migration_panel"), 0.5f, 1);
							migrationInfo.text = "our system detected \nthat you were playing voxel rush before.\nyour progress is being transferred...";
							dataRead = System.IO.File.ReadAllLines(sciezka + "VR_migration.txt");
							// Nothing is stored unless the header matches exactly and the saved
							// device identifier equals this device's identifier.
							if(dataRead[0] == "voxel rush migration assistant") {
								print(dataRead[0]);
								if(dataRead[1] == SystemInfo.deviceUniqueIdentifier) {
									print("Correct device. Transfering progress to new client.");
									// A non-numeric line makes int.Parse throw, and a short file
									// fails on indexing; either ends the coroutine before
									// "migrated" is set, so the import runs again on the next
									// call.
									CryptoPlayerPrefs.SetInt("cash", int.Parse(dataRead[2]));
									PlayerPrefs.SetInt("total_score", int.Parse(dataRead[3]));
									PlayerPrefs.SetInt("total_plays", int.Parse(dataRead[4]));
									PlayerPrefs.SetInt("total_distance", int.Parse(dataRead[5]));
									PlayerPrefs.SetInt("time_played", int.Parse(dataRead[6]));
									PlayerPrefs.SetInt("total_misses", int.Parse(dataRead[7]));
									CryptoPlayerPrefs.SetInt("immune_level", int.Parse(dataRead[8]));
									CryptoPlayerPrefs.SetInt("slowmo_level", int.Parse(dataRead[9]));
									CryptoPlayerPrefs.SetInt("freq_level", int.Parse(dataRead[10]));
									CryptoPlayerPrefs.SetInt("points_level", int.Parse(dataRead[11]));
									CryptoPlayerPrefs.SetInt("accel_level", int.Parse(dataRead[12]));
									CryptoPlayerPrefs.SetInt("rebirth_level", int.Parse(dataRead[13]));
									CryptoPlayerPrefs.SetInt("event_f_level", int.Parse(dataRead[14]));
									CryptoPlayerPrefs.SetInt("event_b_level", int.Parse(dataRead[15]));
									print("migration ended");
									CryptoPlayerPrefs.SetInt("migrated", 1);
									migrationInfo.text = "So you've played Voxel Rush before?\nWe're glad you're enjoying the game!\nYour scores and purchases \nhave been transferred successfully. ";
								}
								else {
									print("wrong device id");
									migrationInfo.text = "our system detected \nthat you were playing voxel rush before.\nERROR: wrong device_id";
								}
							}
							else {
								print("file corrupted");
								migrationInfo.text = "our system detected \nthat you were playing voxel rush before.\nError: file corrupted";
							}
						}
						else print("File does not exist.");
					}
					else print("index -1, .com not found");
				}
				else print("arleady migrated");
			}
		}
	}
	
	public virtual string WriteToData( string playerPref ) {
		
		// A missing key reads as PlayerPrefs' default 0, so an absent stat is written as "0"
		// followed by a newline.
		string returnData = System.Convert.ToInt32(PlayerPrefs.GetInt(playerPref)).ToString();
		returnData += "\n";
		return returnData;
	}
	
	public virtual string CryptoWriteToData( string playerPref ) {
		
		// Produces the same one-number-per-line format as WriteToData, but reads the value through
		// CryptoPlayerPrefs.
		string returnData = System.Convert.ToInt32(CryptoPlayerPrefs.GetInt(playerPref)).ToString();
		returnData += "\n";
		return returnData;
	}
	
	public virtual void PrintData( string[]  dataRead ) {
		
		int i= 0;
		// Prints entries 0 through 16 in order, so the array must hold at least 17 lines.
		for (; i < 17; i++) {
			
			print(dataRead[i]);
		}
	}
	
	public virtual void Main() {
		
	}
}
