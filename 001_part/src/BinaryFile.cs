public class BinaryFile {
	public BinaryFile(string tName) { }
	public virtual bool fileOk() { return false; }
	public virtual long readDWord() { return 0; }
	public virtual int readWord() { return 0; }
	public virtual int readByte() { return 0; }
	public virtual string readFixedString(int tLength) { return string.Empty; }
	public virtual string readEncryptString() { return string.Empty; }
	public virtual void writeDWord(long tValue) { }
	public virtual void writeWord(int tValue) { }
	public virtual void writeByte(byte tValue) { }
	public virtual void writeFixedString(string tValue) { }
	public virtual void Close() { }
}
