/*
 * Defines the COM-visible enumerations for hook results, the actions taken on requests and
 * responses, and the two typed stamp fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Permissions;

using AlmeZo.InteropServices;
using AlmeZo.Timers;



using AlmeZo.Diagnostics;

namespace AlmeZo.Sip {
    [Serializable]
    [ComVisible(true)]
    [GuidAttribute("2A283EA9-59AD-4854-875F-675C38825487")]
    public enum HookResult {
        Unknown = 0,
        UserCancel = 1,
        ConnectionDropped = 2,
        AuthorizedFailed = 3,
        CompileError = 4,
    };

    [Serializable]
    [GuidAttribute("B305B845-F847-4e97-BE02-2E1BE2E0C29A")]
    [ComVisible(true)]
    public enum RequestActionType {
        Pass = 1,
        Replace = 2,
        Block = 3,
        Ignore = 4,
    };
    [ComVisible(true)]
    [GuidAttribute("61935980-09E9-4072-8EB3-01E97F567B05")]
    public enum ResponseActionType {
        Pass = 1,
    };

    [ComVisible(true)]
    [GuidAttribute("4C73FBE8-7F1B-4057-BF3D-690D9EF8E5F1")]
    public enum StampDisclaimerType {
        None = 0,
        Internal = 1,
        External = 2,
    };

    [ComVisible(true)]
    [GuidAttribute("895B196D-E3EC-4213-B8E9-D0A8532FDDD4")]
    public enum StampSourceType {
        None = 0,
        TrustyServer = 1,
        TrustyAccount = 2,
    };
}
