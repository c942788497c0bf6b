/*
 * Reads 4-byte ints and floats in sequence from a received byte array, with pointer holding the
 * offset of the next unread byte.
 */
using UnityEngine;
using System;


public class ByteByffer {

    private byte[] buffer;
    public int pointer = 0;

    public ByteByffer(byte[] buf) {
        this.buffer = buf;
    }

    public int readInt() {
        // Throws if fewer than 4 bytes remain after pointer.
        int num = BitConverter.ToInt32(buffer, pointer);
        pointer += 4;
        return num;
    }

    public float readFloat() {
        float num = BitConverter.ToSingle(buffer, pointer);
        pointer += 4;
        return num;
    }
}
