/*
 * Keeps a name, a type and raw identifier bytes for a network card or hard disk; disposing sets
 * the stored byte arrays to null, so the getters return null afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace IdHelper {
  public class CMac : IDisposable {
    private string m_name;
    private byte[] m_id;
    private byte[] m_idHashed;
    private TYPE m_type;

    public string Name() {
      return m_name;
    }

    /// <summary>
    /// Makes a new array of len bytes and copies them from unmanaged memory, replacing any earlier
    /// id.
    /// </summary>
    void Id(IntPtr input, int len) {
      m_id = new byte[len];
      Marshal.Copy(input, m_id, 0, len);
    }

    public byte[] GetId() {
      return m_id;
    }

    public byte[] IdHashed() {
      return m_idHashed;
    }

    public TYPE Type() {
      return m_type;
    }

    CMac(string name, TYPE type) {
      m_name = name;
      m_type = type;
    }

    public enum TYPE {
      NetworkCard = 0,
      HardDisk = 1
    }

    void DisposeManaged() {
      ClearIds();
    }

    void ClearIds() {
      m_id = null;
      m_idHashed = null;
    }

    /// <summary>
    /// Both branches end in ClearIds.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bPlatformDispose) {
      if (bPlatformDispose) {
        DisposeManaged();
      } else {
        ClearIds();
      }
    }

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
