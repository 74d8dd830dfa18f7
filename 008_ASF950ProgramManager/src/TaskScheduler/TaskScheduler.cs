/*
 * Declares the part of the Task Scheduler 2.0 COM API that Program needs: connect to the service,
 * open a folder, enumerate its registered tasks, and read, stop or disable each one. All four
 * interfaces are IDispatch-based, so every call is dispatched by its DispId rather than by vtable
 * position. The DispId values must therefore match the Task Scheduler type library, while member
 * order does not matter. Connect on ITaskService comes first, then GetFolder, whose GetTasks
 * returns a collection that foreach walks as IRegisteredTask items.
 */
namespace TaskScheduler
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Enabled shares DispId 3 for get and set, so one dispatch ID serves both the polling read and
    /// the disabling write; DispId 0 makes Path the default member.
    /// </summary>
    [ComImport, Guid("9C86F320-DEE3-4DD1-B972-A303F26B061E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Path")]
    public interface IRegisteredTask
    {
        // Properties
        [DispId(1)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0)]
        string Path { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(3)]
        bool Enabled { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] set; }

        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
        void Stop([In] int flags);
    }

    /// <summary>
    /// DispId -4 is the standard new-enum member; the custom marshaler wraps the returned
    /// IEnumVARIANT as an IEnumerator, which is what lets foreach iterate the collection.
    /// </summary>
    [ComImport, Guid("86627EB4-42A7-41E4-A4D9-AC33A72F2D52"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Item")]
    public interface IRegisteredTaskCollection : IEnumerable
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// For GetTasks, flags 0 returns only visible tasks, while 1 would include hidden ones.
    /// </summary>
    [ComImport, Guid("8CFAC062-A080-4C15-9A88-AA7C2AF80DFC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Path")]
    public interface ITaskFolder
    {
        // Properties
        [DispId(0)]
        string Path { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IRegisteredTaskCollection GetTasks([In] int flags);
    }

    /// <summary>
    /// The entry object: Connect must succeed before GetFolder returns a usable folder.
    /// </summary>
    [ComImport, Guid("2FABA4C7-4DA9-4013-9697-20CC3FD40F85"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("TargetServer")]
    public interface ITaskService
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITaskFolder GetFolder([In, MarshalAs(UnmanagedType.BStr)] string Path);
        /// <summary>
        /// Each optional argument is marshaled as a VARIANT; Program passes none, which connects to
        /// the local computer as the current user.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Connect([In, MarshalAs(UnmanagedType.Struct), Optional] object serverName, [MarshalAs(UnmanagedType.Struct), In, Optional] object user, [In, Optional, MarshalAs(UnmanagedType.Struct)] object domain, [Optional, In, MarshalAs(UnmanagedType.Struct)] object password);

        // Properties
        [DispId(0)]
        string TargetServer { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
