/*
 * Copies structs to and from raw byte buffers through the interop marshaller, so the byte layout
 * follows the type's marshalling layout. Reading pins the caller's array, and writing goes through
 * unmanaged memory that the finally block frees.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EVTEVO.BitMangling
{
	public class ObjectMangle
	{		
		public static object RawDataToObject(ref byte[] rawData, System.Type overlayType)
		{
            object returnObject = null;

            // Pinning stops the collector from moving the array while its address is in use. The
            // finally block releases the handle even when conversion throws.
            GCHandle handle = GCHandle.Alloc(rawData, GCHandleType.Pinned);
            try
            {
                System.IntPtr rawDataPtr = handle.AddrOfPinnedObject();
                returnObject = Marshal.PtrToStructure(rawDataPtr, overlayType);                
            }
            finally
            {
                handle.Free();
            }
            return returnObject;
		}

		public static byte[] ObjectToRawData(object obj, System.Type overlayType)
		{							
			System.IntPtr pintRawData = Marshal.AllocHGlobal(Marshal.SizeOf(obj));
            byte[] rawData = new byte[Marshal.SizeOf(obj)];

			try
            {
				// Passing false skips freeing old contents at the target. The memory was just
				// allocated, so it holds no valid structure.
				Marshal.StructureToPtr(obj, pintRawData, false);
				Marshal.Copy(pintRawData, rawData, 0, Marshal.SizeOf(obj));
			}
			catch(System.Exception ex)
			{
				// Any marshalling failure is shown in a topmost message box before it is rethrown.
				Form form = new Form();
				form.TopMost = true;
				MessageBox.Show(form, ex.ToString());
				throw ex;
			}
			finally
			{
				Marshal.FreeHGlobal(pintRawData);
			}

			return rawData;
		}
	}
}
