using System;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// For testing purposes
    /// </summary>
    [Flags]
    public enum Devices
    {
        /// <summary>
        /// For testing purposes
        /// </summary>
        None = 0,

        /// <summary>
        /// For testing purposes
        /// </summary>
        [System.ComponentModel.Description("1024x748")]
        Desktop = 1,

        /// <summary>
        /// For testing purposes
        /// </summary>
        [System.ComponentModel.Description("1024x748")]
        Tablet = 2,

        /// <summary>
        /// For testing purposes
        /// </summary>
        [System.ComponentModel.Description("400x800")]
        Smartphone = 4,

    }

    /// <summary>
    /// screen destination
    /// </summary>
    public enum SystemDestinationScreen
    {
        /// <summary>
        /// Members have implicit values 0 and 1; reordering or inserting members changes those
        /// numbers.
        /// </summary>
        ScreenViewer_Settings,
        ScreenViewer_Skins

    }

    /// <summary>
    /// In which format an object will be exported
    /// </summary>
    public enum ExportFormat
    {
        /// <summary>
        /// No format available
        /// </summary>
        None,

        /// <summary>
        /// A NORREFENForm
        /// </summary>
        NORREFENForm,

        /// <summary>
        /// An array of NORREFENFormCtrls
        /// </summary>
        NORREFENFormCtrls,

    }


    /// <summary>
    /// Describes the type of the region that defines the visible part of a view.
    /// </summary>
    public enum ClipTypes
    {
        /// <summary>
        /// not supported yet
        /// </summary>
        Invalid = 0,

        /// <summary>
        /// visible area is the size of the whole control
        /// </summary>
        NullRegion = 1,

        /// <summary>
        /// not supported yet
        /// </summary>
        SimpleRegion = 2,

        /// <summary>
        /// not supported yet
        /// </summary>
        ComplexRegion = 3

    }


    /// <summary>
    /// User modes
    /// </summary>
    public enum ControlUserModes
    {
        /// <summary>
        /// A beginner
        /// </summary>
        Beginner = 0,

        /// <summary>
        /// An intermediate
        /// </summary>
        Intermediate = 1,

        /// <summary>
        /// An expert
        /// </summary>
        Expert = 2,

        /// <summary>
        /// A developer
        /// </summary>
        Developer = 3,

        // The other names the controls use for these four levels (one meaning each, so the property
        // tabs filter them like the level they stand for).

        Simple = Beginner,
        Basic = Beginner,
        Default = Beginner,
        Standard = Beginner,
        Normal = Beginner,
        ModeNormal = Beginner,
        Visible = Beginner,
        All = Beginner,
        AllUsers = Beginner,
        User = Beginner,
        UserMode = Beginner,
        General = Beginner,
        Member = Beginner,
        Operation = Beginner,
        Both = Beginner,
        Independent = Beginner,
        Attached = Beginner,
        ReadWriteProperty = Beginner,
        ReadAndWriteEvent = Beginner,
        RunMode = Beginner,
        Runtime = Beginner,
        RuntimeOnly = Beginner,
        RuntimeAndDesignTime = Beginner,
        ReadMode = Beginner,
        Enabled = Beginner,
        Dynamic = Beginner,
        PublicWebSite = Beginner,
        Customizable = Beginner,
        Action = Beginner,
        Create = Beginner,
        Background = Beginner,
        StaticPreview = Beginner,
        NoDataMode = Beginner,

        Extended = Intermediate,
        Advanced = Intermediate,
        Graphics = Intermediate,
        Resource = Intermediate,

        Design = Expert,
        DesignMode = Expert,
        DesignVisualMode = Expert,
        Designer = Expert,
        ScreenDesigner = Expert,
        AsDesigner = Expert,
        DesignAndUser = Expert,
        DesignAndSupervisor = Expert,
        DesignerAndTestMode = Expert,
        Test = Expert,
        Admin = Expert,
        Administration = Expert,
        ModeEngineer = Expert,
        DesignIntelligenceMode = Expert,
        ModeSetupRunning = Expert,

        ControlDeveloper = Developer,
        DesignOnly = Developer,
        DesignTimeOnly = Developer,
        NotVisible = Developer,
        Hide = Developer,
        NotAvailable = Developer,
        None = Developer


    }


    /// <summary>
    /// Its only member has value zero, so default(SerializationMode) and uninitialised fields equal
    /// Ignore.
    /// </summary>
    public enum SerializationMode
    {
        Ignore = 0x00,

        // The names the controls use on their Web* properties, which are worked out from the others
        // and so are not stored with the screen: all stand for Ignore.
        No = Ignore,
        NoSerialization = Ignore,
        Never = Ignore,
        Off = Ignore,
        NotAllowed = Ignore,
        ReadOnly = Ignore,
        Web = Ignore,
        Manually = Ignore,
        Export = Ignore,
        ForDesignAndRunMode = Ignore,
        NoTestMode = Ignore,
        ModeIncludeAlways = Ignore,
        Default = Ignore,
        Design = Ignore,
        CustomFormatter = Ignore,
        SkinNet = Ignore,
        Visible = Ignore,
        Regular = Ignore
    }
}
