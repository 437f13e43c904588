/*
 * Opens one file for both reading and writing, and every call moves a single stream position
 * through it. Values must therefore be read back in the same order and widths they were written.
 * If the open fails, the stream stays null, and fileOk then returns false. OpenOrCreate creates a
 * missing file empty and starts at byte 0, so writes overwrite from the start and leave any longer
 * tail in place.
 */
using UnityEngine;
using System.IO;
using System.Text;

/// <summary>
/// A file under Application.persistentDataPath, read and written in little-endian Words (2 bytes)
/// and DWords (4 bytes), bytes and strings of one byte per character.
/// </summary>
public class BinaryFile {
	FileStream file;

	public BinaryFile(string tName) {
		try {
			file = new FileStream(Application.persistentDataPath + "/" + tName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
		} catch(System.Exception ex) {
			Debug.Log(ex);
		}
	}
	public virtual bool fileOk() {
		return file != null;
	}
	public virtual long readDWord() {
		// C# evaluates the left operand first, so the low word comes first: the bytes 78 56 34 12
		// give 0x12345678.
		return readWord() + ((long)readWord() << 16);
	}
	public virtual int readWord() {
		return readByte() | (readByte() << 8);
	}
	public virtual int readByte() {
		return file.ReadByte();
	}
	public virtual string readFixedString(int tLength) {
		byte[] data = new byte[tLength];
		// Only the bytes actually read are decoded, so near the end of the file the string is
		// shorter than tLength.
		return Encoding.Latin1.GetString(data, 0, file.Read(data, 0, tLength));
	}
	public virtual string readEncryptString() {
		return MainVars.decryptString(readFixedString(readWord()));
	}
	public virtual void writeDWord(long tValue) {
		writeWord((int)tValue);
		writeWord((int)(tValue >> 16));
	}
	public virtual void writeWord(int tValue) {
		writeByte((byte)tValue);
		writeByte((byte)(tValue >> 8));
	}
	public virtual void writeByte(byte tValue) {
		file.WriteByte(tValue);
	}
	public virtual void writeFixedString(string tValue) {
		byte[] data = Encoding.Latin1.GetBytes(tValue);
		file.Write(data, 0, data.Length);
	}
	public virtual void Close() {
		if(file != null) file.Close();
	}
}
