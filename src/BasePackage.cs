/*
 * Base for outgoing network packages: a subclass calls initWriter, writes its fields into an
 * in-memory buffer through the write helpers, then send passes the accumulated bytes to
 * NetwrokManager.
 */
using UnityEngine;

using System.IO;

public abstract class BasePackage {

    public abstract int getId();
    protected BinaryWriter writer;

    protected MemoryStream buffer = new MemoryStream();

    protected BasePackage() {      
    }

    public void initWriter() {
        // Must run before any write call, since the writer stays null until then.
        writer = new BinaryWriter(buffer);
    }

    public byte[] getBytes() {
        return buffer.ToArray();
    }

    public void send() {
        NetwrokManager.send(this);
    }

    public void writeInt(int val) {
        writer.Write(val);
    }

    public void writeString(string val) {
        writer.Write(val);
    }

    public void writeFloat(float val) {
        writer.Write(val);
    }
}
