using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine.UI;

/// <summary>
/// Keeps four rotating backups in persistentDataPath, writing one every 60 seconds of frame time,
/// into an empty slot if there is one, otherwise over the oldest.
/// </summary>
public class Auto_Save : MonoBehaviour {
	public Save_Load currentSaveManager;
	public Announcement_Panel currentAP;
	private Save_Load.saveDataDirtIncTwo currentSave;

	private FileInfo autoSave1;
	private FileInfo autoSave2;
	private FileInfo autoSave3;
	private FileInfo autoSave4;

	private string autoSave1Path;
	private string autoSave2Path;
	private string autoSave3Path;
	private string autoSave4Path;

	/// <summary>
	/// Slot index 0 to 3, chosen through prepAutosave before loadFromAuto. Any other value makes
	/// loading do nothing.
	/// </summary>
	private int fileToLoad = 0;

	public Text autoButtonText1;
	public Text autoButtonText2;
	public Text autoButtonText3;
	public Text autoButtonText4;

	void Start () {
		autoSave1Path = Application.persistentDataPath + "/AutoOne.dat";
		autoSave2Path = Application.persistentDataPath + "/AutoTwo.dat";
		autoSave3Path = Application.persistentDataPath + "/AutoThree.dat";
		autoSave4Path = Application.persistentDataPath + "/AutoFour.dat";

		UpdateAutoSaveFiles();

		StartCoroutine(autoSaveDelay());
	}
	/// <summary>
	/// Adds up deltaTime, so time spent paused or with the app suspended does not count toward the
	/// 60 seconds. It restarts itself rather than looping.
	/// </summary>
	IEnumerator autoSaveDelay(){
		float i = 0f;
		while(i < 60){
			i = i + Time.deltaTime;
			yield return null;
		}
		autoSave();

		StartCoroutine(autoSaveDelay());
	}
	/// <summary>
	/// New FileInfo objects are built each time because FileInfo caches Exists and LastWriteTime
	/// from when it was created, and autoSave relies on fresh values.
	/// </summary>
	void UpdateAutoSaveFiles(){
		autoSave1 = new FileInfo(autoSave1Path);
		autoSave2 = new FileInfo(autoSave2Path);
		autoSave3 = new FileInfo(autoSave3Path);
		autoSave4 = new FileInfo(autoSave4Path);
		if(autoSave1.Exists){
			autoButtonText1.text = "Load Backup 1\n" + autoSave1.LastWriteTime.ToString();
		}
		else{
			autoButtonText1.text = "No File";
		}
		if(autoSave2.Exists){
			autoButtonText2.text = "Load Backup 2\n" + autoSave2.LastWriteTime.ToString();
		}
		else{
			autoButtonText2.text = "No File";
		}
		if(autoSave3.Exists){
			autoButtonText3.text = "Load Backup 3\n" +  autoSave3.LastWriteTime.ToString();
		}
		else{
			autoButtonText3.text = "No File";
		}
		if(autoSave4.Exists){
			autoButtonText4.text = "Load Backup 4\n" + autoSave4.LastWriteTime.ToString();
		}
		else{
			autoButtonText4.text = "No File";
		}
	}
	public void loadFromAuto(){
		switch(fileToLoad)
		{
		case 0:
			currentSave = (Save_Load.saveDataDirtIncTwo)GetNextStructureValueDirtTwo (autoSave1Path);
			currentSaveManager.loadDataFromAutosave (currentSave);
			break;
		case 1:
			currentSave = (Save_Load.saveDataDirtIncTwo)GetNextStructureValueDirtTwo (autoSave2Path);
			currentSaveManager.loadDataFromAutosave (currentSave);
			break;
		case 2:
			currentSave = (Save_Load.saveDataDirtIncTwo)GetNextStructureValueDirtTwo (autoSave3Path);
			currentSaveManager.loadDataFromAutosave (currentSave);
			break;
		case 3:
			currentSave = (Save_Load.saveDataDirtIncTwo)GetNextStructureValueDirtTwo (autoSave4Path);
			currentSaveManager.loadDataFromAutosave (currentSave);
			break;
		}
	}
	public void prepAutosave(int f){
		fileToLoad = f;
	}
	void autoSave(){
		// Empty slots fill in order 1 to 4 first. The File.Create handle is closed right away,
		// before WriteStructureAll reopens the path.
		if(!autoSave1.Exists){
			File.Create (autoSave1Path).Close ();
			getSave (0);
		}
		else if(!autoSave2.Exists){
			File.Create (autoSave2Path).Close ();
			getSave (1);
		}
		else if(!autoSave3.Exists){
			File.Create (autoSave3Path).Close ();
			getSave (2);
		}
		else if(!autoSave4.Exists){
			File.Create (autoSave4Path).Close ();
			getSave (3);
		}
		else if(autoSave1.LastWriteTime < autoSave2.LastWriteTime && autoSave1.LastWriteTime < autoSave3.LastWriteTime && autoSave1.LastWriteTime < autoSave4.LastWriteTime){
			getSave (0);
		}
		else if(autoSave2.LastWriteTime < autoSave1.LastWriteTime && autoSave2.LastWriteTime < autoSave3.LastWriteTime && autoSave2.LastWriteTime < autoSave4.LastWriteTime){
			getSave (1);
		}
		else if(autoSave3.LastWriteTime < autoSave1.LastWriteTime && autoSave3.LastWriteTime < autoSave2.LastWriteTime && autoSave3.LastWriteTime < autoSave4.LastWriteTime){
			getSave (2);
		}
		else if(autoSave4.LastWriteTime < autoSave1.LastWriteTime && autoSave4.LastWriteTime < autoSave2.LastWriteTime && autoSave4.LastWriteTime < autoSave3.LastWriteTime){
			getSave (3);
		}
		UpdateAutoSaveFiles();
	}
	void getSave(int f){
		// A fresh snapshot is taken into currentSave, which WriteStructureAll reads.
		currentSave = currentSaveManager.getSaveForAuto();

		switch(f)
		{
		case 0:
			WriteStructureAll (autoSave1Path);
			currentAP.addAnnouncement ("Backup complete!");
			break;
		case 1:
			WriteStructureAll (autoSave2Path);
			currentAP.addAnnouncement ("Backup complete!");
			break;
		case 2:
			WriteStructureAll (autoSave3Path);
			currentAP.addAnnouncement ("Backup complete!");
			break;
		case 3:
			WriteStructureAll (autoSave4Path);
			currentAP.addAnnouncement ("Backup complete!");
			break;
		}
	}
	//writes all data as a one time thing
	public bool WriteStructureAll(string p)
	{
		// open file stream
		FileStream fileStream = new FileStream(p, FileMode.Create);

		// convert struct to byte array
		try
		{
			// Writes the struct's raw marshalled bytes, so the file stays readable only while the
			// saveDataDirtIncTwo layout is unchanged. FileMode.Create truncates any older content
			// first.
			byte[] rawData = StructToByteArray(currentSave);

			// write byte array to file stream
			BinaryWriter binWriter = new BinaryWriter(fileStream);
			binWriter.Write(rawData);

			// close
			binWriter.Close();
			binWriter = null;

			return true;
		}
		catch (Exception ex)
		{
			throw ex;
		}
	}

	private byte[] StructToByteArray(Save_Load.saveDataDirtIncTwo _oStruct)
	{
		try
		{
			// create new byte array equal to the size of the struct
			byte[] rawData = new byte[Marshal.SizeOf(_oStruct)];

			// create pinned garbage-collect handle
			GCHandle handle = GCHandle.Alloc(rawData, GCHandleType.Pinned);

			// write struct to allocated data
			Marshal.StructureToPtr(_oStruct, handle.AddrOfPinnedObject(), false);
			// The handle must be freed, or the array stays pinned and can never be collected.
			handle.Free();

			return rawData;
		}
		catch (Exception ex)
		{
			throw ex;
		}
	}

	/// <summary>
	/// Reads exactly one struct's worth of bytes. A shorter file leaves the remaining bytes zero,
	/// and a missing file throws FileNotFoundException.
	/// </summary>
	public object GetNextStructureValueDirtTwo (string p)
	{
		// open file
		Stream fileStream = new FileStream(p, FileMode.Open);

		// create byte array equal to the size of the struct
		byte[] rawData = new byte[Marshal.SizeOf(typeof(Save_Load.saveDataDirtIncTwo))];

		// will read from the binary file and return an object that is then cast as the non-serializable struct
		object anObject = null;

		try
		{
			// read a chunk of bytes from the binary file
			fileStream.Read(rawData, 0, rawData.Length);

			// using the handle pin the array location in memory
			GCHandle handle = GCHandle.Alloc(rawData, GCHandleType.Pinned);

			// get the pinned structure
			anObject = Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(Save_Load.saveDataDirtIncTwo));

			// release the handle
			handle.Free();

			// if it's the end of the file, close the file
			if (fileStream.Position >= fileStream.Length)
			{
				fileStream.Close();
			}

			return anObject;
		}
		catch (Exception ex)
		{
			throw ex;
		}
		finally
		{
			// A file longer than the struct, or a failed read, is closed here.
			fileStream.Close();
		}
	}
}
