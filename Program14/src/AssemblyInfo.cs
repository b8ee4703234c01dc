using System;
using System.Reflection;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.

// Review the values of the assembly attributes

[assembly: AssemblyTitle("Program14")]
[assembly: AssemblyDescription("Program14")]
[assembly: AssemblyCompany("Example Vendor Ltd.")]
[assembly: AssemblyProduct("Program14")]
[assembly: AssemblyCopyright("Copyright (C) Example Vendor Ltd. 2007")]
[assembly: AssemblyTrademark("")]

[assembly: CLSCompliant(true)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("088644fb-5832-4d8a-baf0-8bc8c7f4f70e")]
