namespace ADODB
{
    /// <summary>
    /// COM interop view of the ADODB Error object, embedded by type identity; only Description is
    /// declared, after a vtable gap for the Number and Source getters that come before it.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier]
    [System.Runtime.InteropServices.ComImport]
    [System.Reflection.DefaultMember("Description")]
    [System.Runtime.InteropServices.Guid("00000500-0000-0010-8000-00AA006D2EA4")]
    public interface Error
    {
        void _VtblGap1_2();

        /// <summary>
        /// DispId 0 makes Description the default member, matching DefaultMember above.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        string Description
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }
}
