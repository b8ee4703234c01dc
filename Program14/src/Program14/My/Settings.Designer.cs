namespace Program14.My
{
    using System;
    using System.CodeDom.Compiler;
    using Microsoft.VisualBasic.CompilerServices;
    using System.Diagnostics;
    using System.Configuration;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed class MySettings : ApplicationSettingsBase
    {
        private static bool addedHandler;

        private static object addedHandlerLockObject = RuntimeHelpers.GetObjectValue(new object());

        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private static void AutoSaveSettings(object sender, EventArgs e)
        {
            if (MyProject.Application.SaveMySettingsOnExit)
            {
                MySettingsProperty.Settings.Save();
            }
        }

        private static MySettings defaultInstance = ((MySettings)(SettingsBase.Synchronized(new MySettings())));

        public static MySettings Default
        {
            get
            {
                if (!addedHandler)
                {
                    lock (addedHandlerLockObject)
                    {
                        if (!addedHandler)
                        {
                            MyProject.Application.Shutdown += AutoSaveSettings;
                            addedHandler = true;
                        }
                    }
                }

                return defaultInstance;
            }
        }

        [DebuggerNonUserCode()]
        public MySettings() : base()
        {
        }
    }
}

namespace Program14.My
{
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;

    [StandardModule()]
    [HideModuleName()]
    [CompilerGenerated()]
    [DebuggerNonUserCode()]
    internal sealed class MySettingsProperty
    {
        [HelpKeyword("My.Settings")]
        internal static MySettings Settings
        {
            get
            {
                return MySettings.Default;
            }
        }
    }
}
