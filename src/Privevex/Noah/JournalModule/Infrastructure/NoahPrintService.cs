/*
 * Opens the print window for each print command. The constructor subscribes to CommandDoPrint on
 * the UI thread, and each event opens a modal print window with the passed entries, the stored
 * print configuration, and the module API's current patient, language, region and manufacturer
 * data access. A static helper maps a PatientMemberName to the matching string member of a
 * NoahPatientModel.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Privevex.Noah.InternalComponents;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Modules.View.Windows;
using Privevex.Noah.NoahModel;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    public class NoahPrintService
    {
        private readonly IModuleAPIService _moduleApiService;

        /// <summary>
        /// Opens the print window for each print command, as long as the service lives.
        /// </summary>
        public NoahPrintService(IModuleAPIService moduleApiService, IEventAggregator eventAggregator)
        {
            _moduleApiService = moduleApiService;
            // The third argument keeps a strong reference to the handler, so prints keep being
            // handled even when nothing else holds the service.
            eventAggregator.GetEvent<CommandDoPrint>().Subscribe(OnCommandDoPrint, ThreadOption.UIThread, true, null);
        }

        /// <summary>
        /// Shows the entries the command passes (a List of NoahAction in PassedData) in the print
        /// window, with the stored print configuration and the open patient.
        /// </summary>
        private void OnCommandDoPrint(DoParam param)
        {
            // PassedData must be a List<NoahAction>: another type makes the cast throw
            // InvalidCastException, while null passes through as a null list. The main window is
            // the owner, so the dialog stays above it.
            var printWindow = new Noah4JournalPrintActions
            {
                Owner = Application.Current.MainWindow,
                Actions = (List<NoahAction>)param.PassedData,
                PrintCfg = DataAccessHandler.GetPrintConfig(),
                NoahPatient = _moduleApiService.GetCurrentPatient(false),
                LanguageID = _moduleApiService.GetLanguageId(),
                RegionId = _moduleApiService.GetRegionId(),
                ManufacturerDataAccess = _moduleApiService.ManufacturerDataAccess
            };
            // ShowDialog blocks the UI thread until the print window closes, so the next print
            // command is handled only after this one ends.
            printWindow.ShowDialog();
        }

        /// <summary>
        /// Returns the patient's value for the named member exactly as stored, which may be null.
        /// Only FamilyGroup and members with no case give String.Empty. patient must not be null
        /// for any listed member.
        /// </summary>
        public static String GetPatientPropertyValueFromPatientObjectMemberName(PatientMemberName pn, NoahPatientModel patient)
        {
            switch (pn)
            {
                case PatientMemberName.PatientCode1: 
                    return patient.ProCode;
                case PatientMemberName.PatientCode2:
                    return patient.LeoraCode;
                case PatientMemberName.PatientCode4:
                    return patient.InCode;
                case PatientMemberName.Country:
                    return patient.Country;
                case PatientMemberName.Prefecture:
                    // Prefecture is read from the State member.
                    return patient.State;
                case PatientMemberName.City:
                    return patient.City;
                case PatientMemberName.Address:
                    return patient.Address;
                // Both guardian fields read differently named patient members.
                case PatientMemberName.GuardianName:
                    return patient.ConsultantStaffName;
                case PatientMemberName.KanaGuardianName:
                    return patient.TaiouProCode;
                case PatientMemberName.Note1:
                    return patient.Alert1;
                case PatientMemberName.Note2:
                    return patient.Alert2;
                case PatientMemberName.Note3:
                    return patient.Alert3;
                case PatientMemberName.KanaName:
                    return patient.KanaName;
                case PatientMemberName.Birthday:
                    // Birthday and StartVisitDate come back as the patient's stored strings; no
                    // date formatting happens here.
                    return patient.Birthday;
                case PatientMemberName.BloodType:
                    return patient.BloodType;
                case PatientMemberName.StartVisitDate:
                    return patient.StartVisitDate;
                case PatientMemberName.TelNo:
                    return patient.TelNo;
                case PatientMemberName.MobileNo:
                    return patient.MobileNo;
                case PatientMemberName.FaxNo:
                    return patient.FaxNo;
                case PatientMemberName.FamilyGroup:
                    return String.Empty;
            }
            return String.Empty;
        }
    }
}
