/*
 * Declares managed bindings for COM dual interfaces of a task scheduling service. The return types
 * set the path: ITaskService.GetFolder yields an ITaskFolder, whose GetTasks yields an
 * IRegisteredTaskCollection. Enumerating that collection yields entries read through
 * IRegisteredTask for Name, Path and Enabled. The runtime dispatches every member to the COM
 * object, and the declarations hold no state.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TaskScheduler
{
	#region TaskScheduler API
	[ComImport, Guid("2FABA4C7-4DA9-4013-9697-20CC3FD40F85"), DefaultMember("TargetServer"), 
	 InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ITaskService
	{
		[DispId(1), 
		 MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ITaskFolder GetFolder([In, MarshalAs(UnmanagedType.BStr)] string Path);

		/// <summary>
		/// Each argument is marked Optional and marshaled as a VARIANT, so callers may leave any of
		/// them out.
		/// </summary>
		[DispId(4), 
		 MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Connect([In, Optional, MarshalAs(UnmanagedType.Struct)] object serverName, 
					 [In, Optional, MarshalAs(UnmanagedType.Struct)] object user, 
					 [In, Optional, MarshalAs(UnmanagedType.Struct)] object domain, 
					 [In, Optional, MarshalAs(UnmanagedType.Struct)] object password);

		/// <summary>
		/// DispId 0 is the COM default member, which matches DefaultMember("TargetServer"). Path
		/// pairs with DispId 0 and DefaultMember in the same way on two other interfaces.
		/// </summary>
		[DispId(0)]
		string TargetServer
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}

	[ComImport, Guid("8CFAC062-A080-4C15-9A88-AA7C2AF80DFC"), DefaultMember("Path"), 
	 InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ITaskFolder
	{
		[DispId(0)]
		string Path
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(8), 
		 MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IRegisteredTaskCollection GetTasks([In] int flags);
	}

	[ComImport, Guid("86627EB4-42A7-41E4-A4D9-AC33A72F2D52"), InterfaceType(ComInterfaceType.InterfaceIsDual), DefaultMember("Item")]
	public interface IRegisteredTaskCollection : System.Collections.IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard COM enumerator id. The custom marshaler turns the returned
		/// IEnumVARIANT into an IEnumerator, so foreach works, and each item arrives as object.
		/// </summary>
		[DispId(-4), 
		 MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, 
					       MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new System.Collections.IEnumerator GetEnumerator(); 

		[DispId(1610743808)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}
	}

	[ComImport, Guid("9C86F320-DEE3-4DD1-B972-A303F26B061E"), 
	 DefaultMember("Path"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IRegisteredTask
	{
		[DispId(1)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(0)]
		string Path
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(3)]
		bool Enabled
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;

			// The setter writes through to the COM object, so assigning Enabled acts on the task
			// in the service.
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			set;
		}
	}
	#endregion
}
