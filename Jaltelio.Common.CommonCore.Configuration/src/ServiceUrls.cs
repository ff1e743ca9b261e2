/*
 * Maps each backend endpoint the program calls to a URL string. Private defaults are composed at
 * type initialisation from a few host constants, and public accessors look up an appSettings key
 * first, falling back to the matching default when the key is absent. Each accessor reads
 * configuration again on every call; nothing is cached here, and the class holds no mutable state.
 * Some results are complete endpoints. Others are prefixes ending in "=", "/" or "?", to which the
 * caller must append an id, a path segment or query parameters. A few members skip configuration:
 * the two requirement builders and the public fields.
 */
using System.Configuration;

// ReSharper disable once CheckNamespace
namespace Jaltelio.Common.CommonCore.Configuration
{
    /// <summary>
    /// Contains an aggregated list of Service URLs. 
    /// </summary>
    public static class ServiceUrls
    {
        #region Core Service URLs

        /// <summary>
        /// Plain-HTTP base host for most endpoints below. Changing it moves every default built
        /// from it, but not the secure host, the production UI host or the key server host, which
        /// are separate literals.
        /// </summary>
        private const string ServerDns = "http://web01.example";
        // Device passwords are only sent over HTTPS.
        private const string SecureServerDns = "https://web01.example";
        private const string ProductionUiServerDns = "http://web01.example/LaaProductionWeb";
        /// <summary>
        /// Only the production UI base plus a trailing slash, so callers append their own route.
        /// </summary>
        private static readonly string DefaultInspectCordonelRequirementInfoUrl = $"{ProductionUiServerDns}/";
        private static readonly string DefaultEolDataForSentinelServiceUrl = $"{ProductionUiServerDns}/api/cordonel/eolprogress/";

        // Old process state production work.
        private static readonly string DefaultGetPcbIdsFromSafeServiceUrl = $"{ServerDns}/MeterProcessState/GetPcbIdsFromSafe?ContainerDbId=";
        /// <summary>
        /// The prefix ends in "PcbId=", so callers append the id. For id 4711, the request ends in
        /// "GetExportData?PcbId=4711".
        /// </summary>
        private static readonly string DefaultGetExportDataServiceUrl = $"{ServerDns}/MeterProcessState/api/Password/GetExportData?PcbId=";
        private static readonly string DefaultGetCordonelMappingServiceUrl = $"{ServerDns}/MeterProcessState/api/Order/GetCordonelMapping?PcbId=";
        private static readonly string DefaultAddPcbIdsToSafeServiceUrl = $"{ServerDns}/MeterProcessState/AddPcbIdsToSafe?ContainerDbId=";
        private static readonly string DefaultGetOrderOverviewServiceUrl = $"{ServerDns}/MeterProcessState/api/FinalCheck/GetOrderOverview?ProductionOrderNumber=";
        private static readonly string DefaultGetOrderDetailsServiceUrl = $"{ServerDns}/MeterProcessState/api/FinalCheck/GetOrderDetails?ProductionOrderNumber=";
        private static readonly string DefaultDownloadFilesPartsServiceUrl = $"{ServerDns}/MeterProcessState/api/FileUpToDate/GetFileParts?ParentFileId=";
        /// <summary>
        /// A complete endpoint with no query parameter, unlike most neighbours, so callers use it
        /// as returned.
        /// </summary>
        private static readonly string DefaultGetLutUrl= $"{ServerDns}/MeterProcessState/api/FileUpToDate/GetLutFiles";

        // File upload related.
        private static readonly string DefaultListAllFwPackagesServiceUrl = $"{ServerDns}/MeterProcessState/api/FileUpToDate/GetFwFiles?FileIsForDeveloperOnly=false&FileCategoryID=1";
        /// <summary>
        /// The four package-list defaults share one endpoint and differ only in the FileCategoryID
        /// value. Each is a full query string that callers use unchanged.
        /// </summary>
        private static readonly string DefaultListAllSwPackagesServiceUrl = $"{ServerDns}/MeterProcessState/api/FileUpToDate/GetFwFiles?FileIsForDeveloperOnly=false&FileCategoryID=5";
        private static readonly string DefaultListAllConfigFilePackagesServiceUrl = $"{ServerDns}/MeterProcessState/api/FileUpToDate/GetFwFiles?FileIsForDeveloperOnly=false&FileCategoryID=6";
        private static readonly string DefaultListAllFwUpdateSafesServiceUrl = $"{ServerDns}/MeterProcessState/api/FileUpToDate/GetFwFiles?FileIsForDeveloperOnly=false&FileCategoryID=4";

        // Cordonel Tasks
        private static readonly string DefaultSetCordonelAppVersionServiceUrl = $"{ServerDns}/MeterProcessState/api/ProccesState/SetCordonelProgress?PcbId=";
        /// <summary>
        /// Ends in a "/pcbid/" path segment, not a query parameter, so the id is appended as the
        /// last path element.
        /// </summary>
        private static readonly string DefaultGetCordonelRequirementInfoUrl = $"{ProductionUiServerDns}/api/cordonel/requirements/pcbid/";
        private static readonly string DefaultGetCordonelAppVersionServiceUrl = $"{ServerDns}/MeterProcessState/api/ProccesState/GetCordonelAppVersion?PcbId=";
        private static readonly string DefaultListAllCordonelCustomersWithFilterServiceUrl = $"{ServerDns}/MeterProcessState/api/Order/GetCordonelCustomers?FilterName=";
        private static readonly string DefaultListAllCordonelCustomerOrdersServiceUrl = $"{ServerDns}/MeterProcessState/api/Order/GetCustomersCordonelOrders?CustomerNumber=";
        private static readonly string DefaultListCordonelOrderDetailsServiceUrl = $"{ServerDns}/MeterProcessState/api/Order/GetCordonelOrderDetails?OrderNr=";
        private static readonly string DefaultListAllOrderCordonelsServiceUrl = $"{ServerDns}/MeterProcessState/api/Order/GetCordonelOrderList?CustomerOrderNumber=";

        // FwUpdate Tasks
        private static readonly string DefaultDownloadFwUpdateSafeServiceUrl = $"{ServerDns}/MeterProcessState/GetFWUpdateSafeContainerContent?SafeContainerId=";
        /// <summary>
        /// Like most FwUpdate defaults, this points at a MeterProcessState route without the
        /// "/api/" segment.
        /// </summary>
        private static readonly string DefaultListAllFwUpdateSafesForUserServiceUrl = $"{ServerDns}/MeterProcessState/GetFWUpdateSafeContainers?UserId=";
        private static readonly string DefaultFileContentDownloadServiceUrl = $"{ServerDns}/MeterProcessState/GetFileContent?FileId=";
        private static readonly string DefaultFwUpdateReportUploadServiceUrl = $"{ServerDns}/MeterProcessState/PostFWUpdateReportFile";
        /// <summary>
        /// The trailing "?" means callers add both named query parameters themselves, joined with
        /// "&amp;".
        /// </summary>
        private static readonly string DefaultFwUpdateReportDownloadServiceUrl = $"{ServerDns}/MeterProcessState/GetFWUpdateReportFile?"; //Queryparameter: ODD, ODD-Name
        private static readonly string DefaultFwUpdateSafeContainerUploadServiceUrl = $"{ServerDns}/MeterProcessState/PostFWUpdateSafeOdd";
        private static readonly string DefaultEditFwUpdateUserValidityServiceUrl = $"{ServerDns}/MeterProcessState/EditUserValidity?Id=";
        private static readonly string DefaultRefreshFwUpdateUsersHardwareIdServiceUrl = $"{ServerDns}/MeterProcessState/RefreshUsersHardwareId?Id=";
        private static readonly string DefaultRefreshFwUpdateUsersPasswordHashServiceUrl = $"{ServerDns}/MeterProcessState/RefreshUsersPasswordHash?Id=";
        /// <summary>
        /// Ends in "?" rather than a parameter name. The caller supplies the whole query string
        /// listed in the comment below.
        /// </summary>
        private static readonly string DefaultCreateNewFwUpdateUserServiceUrl = $"{ServerDns}/MeterProcessState/AddNewUser?";
        // Queryparams: 
        // Id=
        // LogInName=
        // UserAppType is not required.
        // Password= (This is the fully qualified user password.)
        // IsValid=
        // RowIsActive=
        private static readonly string DefaultListAllFwUpdateUsersServiceUrl = $"{ServerDns}/MeterProcessState/GetUserList";
        /// <summary>
        /// Builder operators come from their own route, not from GetUserList.
        /// </summary>
        private static readonly string DefaultListAllFwUpdateBuilderOperatorsServiceUrl = $"{ServerDns}/MeterProcessState/GetAllBuilderOperator";
        /// <summary>
        /// Uses the same GetUserList route as the list-all default but filters by Id. The next line
        /// filters by LogInName, so the three differ only in the query.
        /// </summary>
        private static readonly string DefaultGetFwUpdateUserByIdServiceUrl = $"{ServerDns}/MeterProcessState/GetUserList?Id=";
        private static readonly string DefaultGetFwUpdateUserByLoginNameServiceUrl = $"{ServerDns}/MeterProcessState/GetUserList?LogInName=";

        // SW Start-up.
        private static readonly string DefaultRegisterWatchServiceUrl = $"{ServerDns}/MeterProcessState/api/RegisterWatch/";

        // Genesis URLs 
        private static readonly string DefaultGenesisGetOrderNumberServiceUrl =
            $"{ServerDns}/MeterProcessState/api/Password/ordernumber?PcbId="; 
        /// <summary>
        /// The Genesis getters from here on expect the PcbId value to be appended.
        /// </summary>
        private static readonly string DefaultGenesisGetRadioAddressServiceUrl =
            $"{ServerDns}/MeterProcessState/api/Password/radioadress?PcbId="; 
        private static readonly string DefaultGenesisGetKeySetIdServiceUrl =
            $"{ServerDns}/MeterProcessState/api/Password/getkeysetid?PcbId="; 
        /// <summary>
        /// The parameter is spelled "PcbID" here. Callers only append the value, so the spelling
        /// travels with the default.
        /// </summary>
        private static readonly string DefaultGenesisSetPickingStateServiceUrl =
            $"{ServerDns}/MeterProcessState/api/ProccesState/SetPickingState?PcbID="; 
        /// <summary>
        /// This default and the other two password defaults below use SecureServerDns. A configured
        /// override replaces the whole URL, scheme included, so the override decides whether HTTPS
        /// is used.
        /// </summary>
        private static readonly string DefaultGenesisGetPasswordServiceUrl =
            $"{SecureServerDns}/MeterProcessState/api/Password/GetPassword?PcbId="; 
        private static readonly string DefaultGenesisSetPasswordServiceUrl =
            $"{SecureServerDns}/MeterProcessState/api/Password/setpassword?PcbId=";
        /// <summary>
        /// Public and read directly. No accessor or appSettings key can override it, so changing it
        /// needs a rebuild.
        /// </summary>
        public static readonly string PickingURL_GetPcbInfoPicking =
            $"{ServerDns}/MeterProcessState/api/LuController/GetPcbInfoPicking?PcbId=";

        /// <summary>
        /// Password hash file content is also fetched over the secure host. Its accessor reads the
        /// key "GenesisPasswordContainerServiceUrl".
        /// </summary>
        private static readonly string DefaultGenesisPasswordContainerServiceUrl = $"{SecureServerDns}/MeterProcessState/api/Password/GetPasswordHashFileContent?PcbId=";

        // Marriage
        private static readonly string DefaultMarriageServiceUrl = $"{ServerDns}/MeterProcessState/api/Marriage/";

        // Meter ProcessState
        private static readonly string DefaultMeterProcessStateUrl = $"{ServerDns}/MeterProcessState/api/ProccesState/";

        // FinalCheck
        private static readonly string DefaultGenesisFinalCheckServiceUrl = $"{ServerDns}/MeterProcessState/api/FinalCheck/";
        /// <summary>
        /// A base route with a trailing slash. Callers append the action name, as with the
        /// FinalCheck, Marriage and process-state bases.
        /// </summary>
        private static readonly string DefaultGenesisRadioCheckServiceUrl = $"{ServerDns}/MeterProcessState/api/RadioCheck/";

        //GenesisSoftwareLicence
        private static readonly string DefaultGetSoftwareStartUpAccessUrl= $"{ServerDns}/MeterProcessState/api/SoftwareAccess/GetVersionIsValid";
        /// <summary>
        /// Ends in "Program=", so callers append the program identifier. The getter on the next
        /// line works the same way.
        /// </summary>
        private static readonly string DefaultSetSoftwareLicenseUrl = $"{ServerDns}/MeterProcessState/api/SoftwareAccess/SetVersionIsValid?Program=";
        private static readonly string DefaultGetSoftwareLicenseUrl = $"{ServerDns}/MeterProcessState/api/SoftwareAccess/GetCurrentVersion?Program=";

        /// <summary>
        /// Public, but normally read through the accessor properties below, which allow an
        /// appSettings override.
        /// </summary>
        public static readonly string PressureSensorTestURL_GetTestSpec = $"{ServerDns}/MeterProcessState/api/CordonelPressureSensorTest/GetTestSpec";
        /// <summary>
        /// Default for PostPressureSensorResultURL.
        /// </summary>
        public static readonly string PressureSensorTestURL_PostTestResults = $"{ServerDns}/MeterProcessState/api/CordonelPressureSensorTest/PostTestResults";
        /// <summary>
        /// The doubled braces in the interpolated string produce a literal "{0}" placeholder, which
        /// PressureSensorResultsURL fills with string.Format.
        /// </summary>
        public static readonly string PressureSensorTestURL_GetTestResults = $"{ServerDns}/MeterProcessState/api/CordonelPressureSensorTest/GetTestResults/{{0}}";

        // Genesis Calibration Results 
        private static readonly string DefaultGenesisCalibrationResult = $"{ServerDns}/MeterProcessState/api/GenesisMeter/PostCalibrationResult";
        /// <summary>
        /// A base with a trailing slash, read by GetGenesisCalibrationResultsUrl. Posting goes to
        /// the separate GenesisMeter route two lines up.
        /// </summary>
        private static readonly string DefaultGetGenesisCalibrationResults = $"{ServerDns}/MeterProcessState/api/FinalCheck/CalibrationResults/";

        //File Controller 
        private static readonly string DefaultFileContentController = $"{ServerDns}/MeterProcessState/api/FileUpToDate/";

        // Genesis Controller 
        private static readonly string DefaultGenesisMeter = $"{ServerDns}/MeterProcessState/api/GenesisMeter/";

        // KeyServerCustom
        private static readonly string DefaultKeyServerCustom = $"https://keyserver.example/keygenproxy/api/v3/custom/";

        // Test Bench
        private static readonly string DefaultMeterInfoForTestBench = $"{ServerDns}/MeterProcessState/api/TestBench/GetMeterInfoForTestBench?PcbID=";

        /// <summary>
        /// A public const, so C# copies its value into every assembly that references it at compile
        /// time. Changing it means recompiling those callers too.
        /// </summary>
        public const string LaaProductionAPI = "http://localhost:52822";

        // Cordonel FW update
        private static readonly string DefaultCordonelFwInfoUrl = $"{ServerDns}/MeterProcessState/api/FileUpToDate/GetCordonelFw";

        // DB Data At EOL
        private static readonly string DefaultDbDataAtEolServiceUrl = $"{ServerDns}/MeterProcessState/api/fwupdate/databaseateol/";

        #endregion


        /// <summary>
        /// A property, not a method. Each read looks the key up again.
        /// </summary>
        public static string GetPressureSensorSpecificationURL => ConfigurationManager.AppSettings["GetPressureSensorSpecificationURL"] ?? PressureSensorTestURL_GetTestSpec;

        /// <summary>
        /// A property like the one above, falling back to the PostTestResults default.
        /// </summary>
        public static string PostPressureSensorResultURL => ConfigurationManager.AppSettings["PostPressureSensorResultURL"] ?? PressureSensorTestURL_PostTestResults;

        /// <summary>
        /// An extension method on any type, so a caller can write pcbId.PressureSensorResultsURL().
        /// The chosen template's "{0}" is replaced with the argument's string form: id 12345 gives
        /// ".../GetTestResults/12345". An override without "{0}" is returned unchanged. Other stray
        /// braces in an override make string.Format throw FormatException.
        /// </summary>
        public static string PressureSensorResultsURL<T>(this T pcbId) =>
            string.Format(ConfigurationManager.AppSettings["PressureSensorResultsURL"] ?? PressureSensorTestURL_GetTestResults, pcbId);

        /// <summary>
        /// As with most accessors below, a missing key makes AppSettings return null, and ?? then
        /// selects the compiled default.
        /// </summary>
        public static string GetExportDataServiceUrl() => 
            ConfigurationManager.AppSettings["GetExportDataServiceUrl"] ?? DefaultGetExportDataServiceUrl;

        /// <summary>
        /// Returns a prefix ending in "PcbId=". The caller appends the id.
        /// </summary>
        public static string GetCordonelMappingServiceUrl() => 
            ConfigurationManager.AppSettings["GetCordonelMappingServiceUrl"] ?? DefaultGetCordonelMappingServiceUrl;

        /// <summary>
        /// Returns a prefix ending in "ProductionOrderNumber=". The details accessor below follows
        /// the same pattern.
        /// </summary>
        public static string GetOrderOverviewServiceUrl() => 
            ConfigurationManager.AppSettings["GetOrderOverviewServiceUrl"] ?? DefaultGetOrderOverviewServiceUrl;

        /// <summary>
        /// Same query parameter as the overview URL, but a different FinalCheck action.
        /// </summary>
        public static string GetOrderDetailsServiceUrl() => 
            ConfigurationManager.AppSettings["GetOrderDetailsServiceUrl"] ?? DefaultGetOrderDetailsServiceUrl;

        /// <summary>
        /// A complete endpoint with no parameter to append.
        /// </summary>
        public static string GetLutUrl() => 
            ConfigurationManager.AppSettings["GetLutUrl"] ?? DefaultGetLutUrl;

        // ListAll
        public static string ListAllCordonelFwPackagesUrl() =>
            ConfigurationManager.AppSettings["CordonelFwInfoUrl"] ?? DefaultCordonelFwInfoUrl;

        /// <summary>
        /// The setting key ends in "ServiceUrl" even though the method name does not. Overrides
        /// must use the key string in the code.
        /// </summary>
        public static string MeterInfoForTestBench() =>
            ConfigurationManager.AppSettings["MeterInfoForTestBenchServiceUrl"] ?? DefaultMeterInfoForTestBench;

        /// <summary>
        /// Reads the key "GetPcbIdsFromSafeServiceUrl" despite the method name. The result ends in
        /// "ContainerDbId=".
        /// </summary>
        public static string ListAllPcbIdsFromSafe() => 
            ConfigurationManager.AppSettings["GetPcbIdsFromSafeServiceUrl"] ?? DefaultGetPcbIdsFromSafeServiceUrl;

        /// <summary>
        /// Also ends in "ContainerDbId=". The caller appends the container id.
        /// </summary>
        public static string AddPcbIdsToSafeServiceUrl() => 
            ConfigurationManager.AppSettings["AddPcbIdsToSafeServiceUrl"] ?? DefaultAddPcbIdsToSafeServiceUrl;

        /// <summary>
        /// Reads "DownloadFilePartsServiceUrl", a key without the "s" found in the default field's
        /// name. The caller appends the parent file id.
        /// </summary>
        public static string DownloadFileParts() => 
            ConfigurationManager.AppSettings["DownloadFilePartsServiceUrl"] ?? DefaultDownloadFilesPartsServiceUrl;

        /// <summary>
        /// Ends in "UserId=", so the caller appends the user id.
        /// </summary>
        public static string ListAllFwUpdateSafesForUserServiceUrl() =>
            ConfigurationManager.AppSettings["ListAllFwUpdateSafesForUserServiceUrl"] ?? DefaultListAllFwUpdateSafesForUserServiceUrl;

        /// <summary>
        /// Ends in "SafeContainerId=".
        /// </summary>
        public static string DownloadFwUpdateSafeServiceUrl() =>
            ConfigurationManager.AppSettings["DownloadFwUpdateSafeServiceUrl"] ?? DefaultDownloadFwUpdateSafeServiceUrl;

        /// <summary>
        /// Ends with a slash, so the caller appends a path segment.
        /// </summary>
        public static string DownloadDbDataAtEolServiceUrl() =>
            ConfigurationManager.AppSettings["DownloadDbDataAtEolServiceUrl"] ?? DefaultDbDataAtEolServiceUrl;

        /// <summary>
        /// Falls back to a default built on the production UI host, not ServerDns.
        /// </summary>
        public static string EolDataForSentinelServiceUrl() =>
            ConfigurationManager.AppSettings["EolDataForSentinelServiceUrl"] ?? DefaultEolDataForSentinelServiceUrl;

        /// <summary>
        /// The four list accessors from here on return full query strings. Callers append nothing.
        /// </summary>
        public static string ListAllFwUpdateSafes() =>
            ConfigurationManager.AppSettings["ListAllFwUpdateSafesServiceUrl"] ?? DefaultListAllFwUpdateSafesServiceUrl;

        /// <summary>
        /// Category-filtered listing. An override replaces the filter along with the host.
        /// </summary>
        public static string ListAllFwPackages() =>
            ConfigurationManager.AppSettings["ListAllFwPackagesServiceUrl"] ?? DefaultListAllFwPackagesServiceUrl;

        /// <summary>
        /// Same endpoint as the line above, with a different category value in the default.
        /// </summary>
        public static string ListAllSwPackages() =>
            ConfigurationManager.AppSettings["ListAllSwPackagesServiceUrl"] ?? DefaultListAllSwPackagesServiceUrl;

        /// <summary>
        /// The key is "ListAllConfigFilePackagesServiceUrl", shorter than the method name.
        /// </summary>
        public static string ListAllConfigurationFilePackages() =>
            ConfigurationManager.AppSettings["ListAllConfigFilePackagesServiceUrl"] ?? DefaultListAllConfigFilePackagesServiceUrl;

        /// <summary>
        /// The method says Upload but reads the key "SetCordonelAppVersionServiceUrl". The result
        /// ends in "PcbId=".
        /// </summary>
        public static string UploadCordonelAppVersionServiceUrl() =>
            ConfigurationManager.AppSettings["SetCordonelAppVersionServiceUrl"] ?? DefaultSetCordonelAppVersionServiceUrl;

        /// <summary>
        /// Returns only the production UI base plus a slash, unless overridden.
        /// </summary>
        public static string InspectCordonelRequirementInfoServiceUrl() =>
            ConfigurationManager.AppSettings["InspectCordonelRequirementInfoServiceUrl"] ?? DefaultInspectCordonelRequirementInfoUrl;

        /// <summary>
        /// Its prefix ends in "/pcbid/". The caller appends the PCB id as a path segment.
        /// </summary>
        public static string GetCordonelRequirementInfoServiceUrl() =>
            ConfigurationManager.AppSettings["GetCordonelRequirementInfoServiceUrl"] ?? DefaultGetCordonelRequirementInfoUrl;

        /// <summary>
        /// Builds the URL directly from ProductionUiServerDns with no appSettings lookup, so it
        /// cannot be redirected by configuration. ponr is inserted as given, without escaping.
        /// </summary>
        public static string GetCordonelRequirementByFANrInfoServiceUrl(string ponr) => $"{ProductionUiServerDns}/api/cordonel/requirements/pono/{ponr}";

        /// <summary>
        /// Also skips configuration. size 25 yields a URL ending in "requirements/isize/25".
        /// </summary>
        public static string GetCordonelRequirementByMeterSizeInfoServiceUrl(int size) => $"{ProductionUiServerDns}/api/cordonel/requirements/isize/{size}";

        /// <summary>
        /// The method says Download but reads "GetCordonelAppVersionServiceUrl".
        /// </summary>
        public static string DownloadCordonelAppVersionServiceUrl() =>
            ConfigurationManager.AppSettings["GetCordonelAppVersionServiceUrl"] ?? DefaultGetCordonelAppVersionServiceUrl;

        /// <summary>
        /// Ends in "FilterName=". The caller appends the filter text.
        /// </summary>
        public static string ListAllCordonelCustomersWithFilterServiceUrl() =>
            ConfigurationManager.AppSettings["ListAllCordonelCustomersWithFilterServiceUrl"] ?? DefaultListAllCordonelCustomersWithFilterServiceUrl;
        /// <summary>
        /// Ends in "OrderNr=".
        /// </summary>
        public static string ListCordonelOrderDetailsServiceUrl() =>
            ConfigurationManager.AppSettings["ListCordonelOrderDetailsServiceUrl"] ?? DefaultListCordonelOrderDetailsServiceUrl;

        /// <summary>
        /// Ends in "CustomerNumber=".
        /// </summary>
        public static string ListAllCordonelCustomerOrdersServiceUrl() =>
            ConfigurationManager.AppSettings["ListAllCordonelCustomerOrdersServiceUrl"] ?? DefaultListAllCordonelCustomerOrdersServiceUrl;

        /// <summary>
        /// Ends in "CustomerOrderNumber=".
        /// </summary>
        public static string ListAllOrderCordonelsServiceUrl() =>
            ConfigurationManager.AppSettings["ListAllOrderCordonelsServiceUrl"] ?? DefaultListAllOrderCordonelsServiceUrl;

        /// <summary>
        /// A base with a trailing slash. The caller appends the rest of the route.
        /// </summary>
        public static string RegisterWatchServiceUrl() =>
            ConfigurationManager.AppSettings["RegisterWatchServiceUrl"] ?? DefaultRegisterWatchServiceUrl;

        // FwUpdateTask
        public static string DownloadFileContentServiceUrl() =>
            ConfigurationManager.AppSettings["FileContentDownloadServiceUrl"] ?? DefaultFileContentDownloadServiceUrl;

        /// <summary>
        /// Reads the key "FwUpdateReportDownloadServiceUrl". The result ends in "?" and needs the
        /// caller's full query string.
        /// </summary>
        public static string DownloadFwUpdateReportServiceUrl() =>
            ConfigurationManager.AppSettings["FwUpdateReportDownloadServiceUrl"] ?? DefaultFwUpdateReportDownloadServiceUrl;

        /// <summary>
        /// A complete endpoint with nothing appended. The key word order differs from the method
        /// name.
        /// </summary>
        public static string UploadFwUpdateReportServiceUrl() =>
            ConfigurationManager.AppSettings["FwUpdateReportUploadServiceUrl"] ?? DefaultFwUpdateReportUploadServiceUrl;

        /// <summary>
        /// Reads "FwUpdateSafeContainerUploadServiceUrl".
        /// </summary>
        public static string UploadFwUpdateSafeContainerServiceUrl() =>
            ConfigurationManager.AppSettings["FwUpdateSafeContainerUploadServiceUrl"] ?? DefaultFwUpdateSafeContainerUploadServiceUrl;

        /// <summary>
        /// The three user-edit accessors here all end in "Id=". The caller appends the user id.
        /// </summary>
        public static string EditFwUpdateUserValidityServiceUrl() =>
            ConfigurationManager.AppSettings["EditFwUpdateUserValidityServiceUrl"] ?? DefaultEditFwUpdateUserValidityServiceUrl;

        /// <summary>
        /// Same "Id=" pattern as the validity edit.
        /// </summary>
        public static string RefreshFwUpdateUsersHardwareIdServiceUrl() =>
            ConfigurationManager.AppSettings["RefreshFwUpdateUsersHardwareIdServiceUrl"] ?? DefaultRefreshFwUpdateUsersHardwareIdServiceUrl;

        /// <summary>
        /// Same "Id=" pattern.
        /// </summary>
        public static string RefreshFwUpdateUsersPasswordHashServiceUrl() =>
            ConfigurationManager.AppSettings["RefreshFwUpdateUsersPasswordHashServiceUrl"] ?? DefaultRefreshFwUpdateUsersPasswordHashServiceUrl;

        /// <summary>
        /// Ends in "?". The caller builds the whole query described at the default's declaration.
        /// </summary>
        public static string CreateNewFwUpdateUserServiceUrl() => 
            ConfigurationManager.AppSettings["CreateNewFwUpdateUserServiceUrl"] ?? DefaultCreateNewFwUpdateUserServiceUrl;

        /// <summary>
        /// A complete endpoint listing all users with no filter.
        /// </summary>
        public static string ListAllFwUpdateUsersServiceUrl() => 
            ConfigurationManager.AppSettings["ListAllFwUpdateUsersServiceUrl"] ?? DefaultListAllFwUpdateUsersServiceUrl;

        /// <summary>
        /// A complete endpoint.
        /// </summary>
        public static string ListAllFwUpdateBuilderOperatorsServiceUrl() =>
            ConfigurationManager.AppSettings["ListAllFwUpdateBuilderOperatorsServiceUrl"] ?? DefaultListAllFwUpdateBuilderOperatorsServiceUrl;

        /// <summary>
        /// Ends in "Id=" on the GetUserList route.
        /// </summary>
        public static string GetFwUpdateUserByIdServiceUrl() => 
            ConfigurationManager.AppSettings["GetFwUpdateUserByIdServiceUrl"] ?? DefaultGetFwUpdateUserByIdServiceUrl;

        /// <summary>
        /// Ends in "LogInName=" on the same route as the line above.
        /// </summary>
        public static string GetFwUpdateUserByLoginNameServiceUrl() => 
            ConfigurationManager.AppSettings["GetFwUpdateUserByLoginNameServiceUrl"] ?? DefaultGetFwUpdateUserByLoginNameServiceUrl;

        /// <summary>
        /// Returns a base with a trailing slash.
        /// </summary>
        public static string GenesisRadioCheckServiceUrl() => 
            ConfigurationManager.AppSettings["GenesisRadioCheckServiceUrl"] ?? DefaultGenesisRadioCheckServiceUrl;

        /// <summary>
        /// Returns a base with a trailing slash.
        /// </summary>
        public static string GenesisFinalCheckServiceUrl() => 
            ConfigurationManager.AppSettings["GenesisFinalCheckServiceUrl"] ?? DefaultGenesisFinalCheckServiceUrl;

        /// <summary>
        /// Returns a base with a trailing slash.
        /// </summary>
        public static string MarriageServiceUrl() => 
            ConfigurationManager.AppSettings["MarriageServiceUrl"] ?? DefaultMarriageServiceUrl;

        /// <summary>
        /// Returns a base with a trailing slash for process-state actions.
        /// </summary>
        public static string MeterProcessStateUrl() =>
            ConfigurationManager.AppSettings["MeterProcessStateUrl"] ?? DefaultMeterProcessStateUrl;

        /// <summary>
        /// Ends in "PcbId=".
        /// </summary>
        public static string GenesisGetRadioAddressServiceUrl() =>
            ConfigurationManager.AppSettings["GenesisGetRadioAddressServiceUrl"] ?? DefaultGenesisGetRadioAddressServiceUrl;

        /// <summary>
        /// Ends in "PcbId=".
        /// </summary>
        public static string GenesisGetOrderNumberServiceUrl() =>
            ConfigurationManager.AppSettings["GenesisGetOrderNumberServiceUrl"] ?? DefaultGenesisGetOrderNumberServiceUrl;

        /// <summary>
        /// Ends in "PcbId=".
        /// </summary>
        public static string GenesisGetKeySetIdServiceUrl() =>
            ConfigurationManager.AppSettings["GenesisGetKeySetIdServiceUrl"] ?? DefaultGenesisGetKeySetIdServiceUrl;

        /// <summary>
        /// Ends in "PcbID=" with a capital D.
        /// </summary>
        public static string GenesisSetPickingStateServiceUrl() =>
            ConfigurationManager.AppSettings["GenesisSetPickingStateServiceUrl"] ?? DefaultGenesisSetPickingStateServiceUrl;

        /// <summary>
        /// The default uses the secure host.
        /// </summary>
        public static string GenesisGetPasswordServiceUrl() => 
            ConfigurationManager.AppSettings["GenesisGetPasswordServiceUrl"] ?? DefaultGenesisGetPasswordServiceUrl;

        /// <summary>
        /// The key drops the "Get" found in the method name.
        /// </summary>
        public static string GenesisGetPasswordContainerServiceUrl() => 
            ConfigurationManager.AppSettings["GenesisPasswordContainerServiceUrl"] ?? DefaultGenesisPasswordContainerServiceUrl;

        /// <summary>
        /// The default uses the secure host.
        /// </summary>
        public static string GenesisSetPasswordServiceUrl() => 
            ConfigurationManager.AppSettings["GenesisSetPasswordServiceUrl"] ?? DefaultGenesisSetPasswordServiceUrl;

        /// <summary>
        /// Ends in "Program=".
        /// </summary>
        public static string SetSoftwareLicenseUrl() =>
            ConfigurationManager.AppSettings["SetSoftwareLicenseUrl"] ?? DefaultSetSoftwareLicenseUrl;

        /// <summary>
        /// Ends in "Program=".
        /// </summary>
        public static string GetSoftwareLicenseUrl() =>
            ConfigurationManager.AppSettings["GetSoftwareLicenseUrl"] ?? DefaultGetSoftwareLicenseUrl;

        /// <summary>
        /// A complete endpoint.
        /// </summary>
        public static string GetSoftwareStartUpAccessUrl() =>
            ConfigurationManager.AppSettings["GetSoftwareStartUpAccessUrl"] ?? DefaultGetSoftwareStartUpAccessUrl;

        /// <summary>
        /// The key "GetGenesisCalibrationResults" has no "Url" suffix. The result ends with a slash
        /// for the caller's path segment.
        /// </summary>
        public static string GetGenesisCalibrationResultsUrl() =>
            ConfigurationManager.AppSettings["GetGenesisCalibrationResults"] ?? DefaultGetGenesisCalibrationResults;

        /// <summary>
        /// Reads the key "GenesisCalibrationResult". The result is a complete POST endpoint.
        /// </summary>
        public static string PostGenesisCalibrationResultUrl() =>
            ConfigurationManager.AppSettings["GenesisCalibrationResult"] ?? DefaultGenesisCalibrationResult;
        /// <summary>
        /// The appSettings key here is the default field's name, "DefaultFileContentController".
        /// The result is a base ending in a slash.
        /// </summary>
        public static string FileContentControllerUrl() =>
            ConfigurationManager.AppSettings["DefaultFileContentController"] ?? DefaultFileContentController;
        /// <summary>
        /// The key is "DefaultKeyServerCustom". The default lives on its own HTTPS host, so
        /// changing ServerDns never moves it.
        /// </summary>
        public static string KeyServerCustom() =>
            ConfigurationManager.AppSettings["DefaultKeyServerCustom"] ?? DefaultKeyServerCustom;
        /// <summary>
        /// The key is "GenesisMeter". The result is a base ending in a slash.
        /// </summary>
        public static string GenesisMeter() =>
            ConfigurationManager.AppSettings["GenesisMeter"] ?? DefaultGenesisMeter;
    }
}
