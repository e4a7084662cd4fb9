/*
 * Defines an object template for an attribute-driven toolkit, declared entirely through attribute
 * metadata and field initializers, with no methods. Class-level attributes give the object's
 * dictionary, identity, version, reusable primitives and dependent binaries. Each public field
 * holds one typed value, exposed under the dotted name in its AAttrName, which sorts the values
 * into Project, Device, Log and Communication groups. AAttrCategory flags, where present, classify
 * a value, and constructor arguments supply its starting value.
 */
namespace ElleLix.Toolkit.FENNOVEX
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using ElleLix.Toolkit;
    using ElleLix.Toolkit.Attributes;
    using ElleLix;
    using ElleLix.Core;
    using ElleLix.Toolkit.Events;
    using ElleLix.Toolkit.ObjectAttributes;

    // The GUID and the two CLSID attributes fix the identity of this definition, so changing them
    // makes it a different object to COM and to the toolkit. The two AReusablePrimitiveRef entries
    // attach an alarm primitive and a history primitive. Thirteen of the fourteen ADependentFile
    // entries are tagged GAC_X86 and the RemoteAPI entry alone is tagged RUNTIME_X86, while every
    // entry uses the GAC file type.
    [AObject]
    [ElleLix.Toolkit.ObjectAttributes.Dictionary("FENNOVEXViewApp20.aaDCT")]
    [Guid("64bb26e3-94b7-4343-b138-63f969722e88")]
    [ConfigtimeCLSID("3310d431-8f98-43c9-a7c0-fc4eff864150")]
    [RuntimeCLSID("fd0b9d97-3673-47a4-8e11-36902c8e7d02")]
    [MajorVersion(20)]
    [MinorVersion(1)]
    [MinIASVersion("4.0.0")]
    [Migrate("7,8")]
    [Name("FENNOVEXViewApp")]
    [Vendor("Ellelix")]
    [ShortDescription("Integrates FENNOVEX applications with System Platforms")]
    [ToolsetName("System")]
    [Events]
    [IDEBehavior]
    [AReusablePrimitiveRef(@"ElleLix\AlarmPrimitive2.aaPri", "VirtualAlarmPrimitive_Internal", "VirtualAlarmPrimitive", true)]
    [AReusablePrimitiveRef(@"ElleLix\HistoryPrimitive1.aaPri", "VirtualHistoryPrimitive_Internal", "VirtualHistoryPrimitive", true)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\stage\bin\StudioToolkit\Release\StudioDataProtection.dll", "ElleLix", ADependentFileEnum.GAC_X86, ADependentFileTypeEnum.GAC, false)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\stage\bin\StudioToolkit\Release\IndScriptDebug.dll", "ElleLix", ADependentFileEnum.GAC_X86, ADependentFileTypeEnum.GAC, false)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\stage\bin\StudioToolkit\Release\StudioToolkit.dll", "ElleLix", ADependentFileEnum.GAC_X86, ADependentFileTypeEnum.GAC, false)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\stage\bin\StudioToolkit\Release\score.dll", "ElleLix", ADependentFileEnum.GAC_X86, ADependentFileTypeEnum.GAC, false)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\stage\bin\StudioToolkit\Release\RemoteAPI.dll", "ElleLix", ADependentFileEnum.RUNTIME_X86, ADependentFileTypeEnum.GAC, false)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\stage\bin\CoreRTSDK\DotNet2\Release\boost_chrono_1_66_0.dll", "ElleLix", ADependentFileEnum.GAC_X86, ADependentFileTypeEnum.GAC, false)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\stage\bin\CoreRTSDK\DotNet2\Release\boost_log_1_66_0.dll", "ElleLix", ADependentFileEnum.GAC_X86, ADependentFileTypeEnum.GAC, false)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\stage\bin\CoreRTSDK\DotNet2\Release\boost_thread_1_66_0.dll", "ElleLix", ADependentFileEnum.GAC_X86, ADependentFileTypeEnum.GAC, false)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\stage\bin\CoreRTSDK\DotNet2\Release\boost_date_time_1_66_0.dll", "ElleLix", ADependentFileEnum.GAC_X86, ADependentFileTypeEnum.GAC, false)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\stage\bin\CoreRTSDK\DotNet2\Release\boost_system_1_66_0.dll", "ElleLix", ADependentFileEnum.GAC_X86, ADependentFileTypeEnum.GAC, false)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\stage\bin\CoreRTSDK\DotNet2\Release\boost_filesystem_1_66_0.dll", "ElleLix", ADependentFileEnum.GAC_X86, ADependentFileTypeEnum.GAC, false)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\stage\bin\CoreRTSDK\DotNet2\Release\boost_regex_1_66_0.dll", "ElleLix", ADependentFileEnum.GAC_X86, ADependentFileTypeEnum.GAC, false)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\..\..\ThirdParty\openssl\1.1.1q\stage\v110\openssl-1.1.1q\release\bin\libssl-1_1.dll", "ElleLix", ADependentFileEnum.GAC_X86, ADependentFileTypeEnum.GAC, false)]
    [ADependentFile(@"C:\Agent\_work\18\s\Build\Scripts\FENNOVEXViewApp\..\..\..\\Releases\46.IWS200.3\..\..\ThirdParty\openssl\1.1.1q\stage\v110\openssl-1.1.1q\release\bin\libcrypto-1_1.dll", "ElleLix", ADependentFileEnum.GAC_X86, ADependentFileTypeEnum.GAC, false)]
    public class FENNOVEXViewApp
    {
        #region Attributes
        
        // Marked Cfg only, without the ExtendedName flag that most other Project strings carry.
        [AAttrName("Project.ImportDirectory")]
        [AAttrCategory(MxAttributeCategory.Cfg)]
        public CMxBigString Project_ImportDirectory = new CMxBigString();

        // MxAttributeCategory values are combined with bitwise OR, so one field can carry several
        // category flags at once.
        [AAttrName("Project.Name")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.ExtendedName)]
        public CMxString Project_Name = new CMxString();

        [AAttrName("Project.Directory")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.ExtendedName)]
        public CMxBigString Project_Directory = new CMxBigString();

        // Synced and Loaded name ATTRIBUTECATEGORY_NONE explicitly rather than leaving out the
        // category attribute, and both start from the parameterless CMxBoolean constructor.
        [AAttrName("Project.Synced")]
        [AAttrCategory(MxAttributeCategory.ATTRIBUTECATEGORY_NONE)]
        public CMxBoolean Project_Synced = new CMxBoolean();

        [AAttrName("Project.Loaded")]
        [AAttrCategory(MxAttributeCategory.ATTRIBUTECATEGORY_NONE)]
        public CMxBoolean Project_Loaded = new CMxBoolean();

        // Has no AAttrCategory attribute and starts at 1, so any category it gets is whatever the
        // toolkit applies when none is declared.
        [AAttrName("Log.Level")]
        public CMxInteger Log_Level = new CMxInteger(1);

        // Starts as true, the only Communication value declared here.
        [AAttrName("Communication.ConfirmBeforeUpdate")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.ExtendedName)]
        public CMxBoolean Communication_ConfirmBeforeUpdate = new CMxBoolean(true);

        [AAttrName("Device.Ip")]
        public CMxString Device_Ip = new CMxString("127.0.0.1");

        // Starts at 1234 and shares the Cfg | Protected pair with Project.User and
        // Project.Password.
        [AAttrName("Device.Port")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.Protected)]
        public CMxInteger Device_Port = new CMxInteger(1234);

        // Starts as the string "Guest".
        [AAttrName("Project.User")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.Protected)]
        public CMxString Project_User = new CMxString("Guest");

        [AAttrName("Project.Password")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.Protected)]
        public CMxString Project_Password = new CMxString();

        // Each of the three CMxCustomStruct fields passes a different integer to its constructor,
        // so a copied field has to change that number as well as its name.
        [AAttrName("Project.Store.RuntimeConfig")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.ExtendedName)]
        public CMxCustomStruct Project_Store_RuntimeConfig = new CMxCustomStruct(1924303816);   /// unique id 1924303816

        [AAttrName("Project.Store.Application")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.ExtendedName)]
        public CMxCustomStruct Project_Store_Application = new CMxCustomStruct(917117959);   /// unique id 917117959

        // A CMxTime value in the Cfg category, built with no starting value.
        [AAttrName("Project.SavedTime")]
        [AAttrCategory(MxAttributeCategory.Cfg)]
        public CMxTime Project_SavedTime = new CMxTime();

        // Of the three Log flags only Log.Error starts as true; Warning and Information use the
        // parameterless constructor, and none of the three declares a category.
        [AAttrName("Log.Error")]
        public CMxBoolean Log_Error = new CMxBoolean(true);

        [AAttrName("Log.Warning")]
        public CMxBoolean Log_Warning = new CMxBoolean();

        [AAttrName("Log.Information")]
        public CMxBoolean Log_Information = new CMxBoolean();

        // Unlike the other two Store structs, this one pairs Cfg with Security instead of
        // ExtendedName.
        [AAttrName("Project.Store.DeviceConfig")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.Security)]
        public CMxCustomStruct Project_Store_DeviceConfig = new CMxCustomStruct(166519474);   /// unique id 166519474

        // Platform, Status, OnlyNewerFiles and ExecutionStatus all share the Cfg | ExtendedName
        // pair and start with no argument.
        [AAttrName("Device.Platform")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.ExtendedName)]
        public CMxBigString Device_Platform = new CMxBigString();

        [AAttrName("Device.Status")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.ExtendedName)]
        public CMxBigString Device_Status = new CMxBigString();

        [AAttrName("Device.OnlyNewerFiles")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.ExtendedName)]
        public CMxBoolean Device_OnlyNewerFiles = new CMxBoolean();

        [AAttrName("Device.ExecutionStatus")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.ExtendedName)]
        public CMxBigString Device_ExecutionStatus = new CMxBigString();

        // The only Device string here declared without a category attribute.
        [AAttrName("Device.RemoteAppDir")]
        public CMxBigString Device_RemoteAppDir = new CMxBigString();

        // Built with the parameterless constructor, while Project.DerivedTemplate below shares the
        // same NONE category but starts as true.
        [AAttrName("Project.Downloaded")]
        [AAttrCategory(MxAttributeCategory.ATTRIBUTECATEGORY_NONE)]
        public CMxBoolean Project_Downloaded = new CMxBoolean();

        [AAttrName("Project.DerivedTemplate")]
        [AAttrCategory(MxAttributeCategory.ATTRIBUTECATEGORY_NONE)]
        public CMxBoolean Project_DerivedTemplate = new CMxBoolean(true);

        // Declared as CMxString rather than CMxBigString, like Project.Name and the other short
        // text values.
        [AAttrName("Log.LastError")]
        [AAttrCategory(MxAttributeCategory.Cfg | MxAttributeCategory.ExtendedName)]
        public CMxString Log_LastError = new CMxString();

        // Starts at 100, read as milliseconds per the name's suffix, with no category declared.
        [AAttrName("Device.PublishRate_ms")]
        public CMxInteger Device_PublishRate_ms = new CMxInteger(100);

        // Starts as true; EncryptedChannel and SendValuesOnConnection below use the parameterless
        // constructor, and none of these three Device flags declares a category.
        [AAttrName("Device.CheckForAlarms")]
        public CMxBoolean Device_CheckForAlarms = new CMxBoolean(true);

        [AAttrName("Device.EncryptedChannel")]
        public CMxBoolean Device_EncryptedChannel = new CMxBoolean();

        [AAttrName("Device.SendValuesOnConnection")]
        public CMxBoolean Device_SendValuesOnConnection = new CMxBoolean();
        #endregion
    }
}
