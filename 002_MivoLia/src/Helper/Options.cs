/*
 * Defines the command-line options the app accepts, using the CommandLine parser's attribute
 * model, and a plain struct holding the same settings with fixed defaults. Options is the parse
 * target, and CommandArgs carries the values onward. IsFromDropMenu and IsAutoRun are flags in
 * CommandArgs but integers in Options.
 */
using CommandLine;

namespace MivoLia.Helper
{
    public struct CommandArgs 
    {
        public bool IsFromDropMenu;
        public bool IsAutoRun;
        public bool IsScanDriver;
        public bool IsOpenControlCenter;
        public bool IsReserveChargingProtectOff;
        public bool IsResetFunctionKey;
        public bool IsResumeDefaultFunctionKey;
        public string PinAppInfo;
        public int PageIntent;
        public bool IsActionChanged;
        public bool IsOpenChargingProtect;

        /// <summary>
        /// These defaults apply only when this constructor runs, as with new CommandArgs().
        /// default(CommandArgs) or a fresh array element skips it and leaves PageIntent at 0 and
        /// PinAppInfo null.
        /// </summary>
        public CommandArgs() 
        {
            IsFromDropMenu = false;
            IsAutoRun = false;
            IsScanDriver = false;
            IsOpenControlCenter = false;
            IsReserveChargingProtectOff = false;
            IsResetFunctionKey = false;
            IsResumeDefaultFunctionKey = false;
            PinAppInfo = "";
            PageIntent = -1;
            IsActionChanged = false;
            IsOpenChargingProtect = false;
        }
    }

    public class Options
    {
        /// <summary>
        /// Because this option and AutoRun are int rather than bool, they expect a value after the
        /// name, e.g. --contextmenu_dropfile 1. The bool options below are bare switches such as
        /// --scan_driver.
        /// </summary>
        [Option("contextmenu_dropfile", Required = false, HelpText = "contextmenu_dropfile.")]
        public int IsFromDropMenu{ get; set; }

        [Option("AutoRun", Required = false, HelpText = "AutoRun")]
        public int IsAutoRun { get; set; }

        [Option("scan_driver", Required = false, HelpText = "scan_driver")]
        public bool IsScanDriver { get; set; }

        [Option("open_controlcenter", Required = false, HelpText = "open_controlcenter")]
        public bool IsOpenControlCenter { get; set; }

        [Option("reserve_ChargingProtectOff", Required = false, HelpText = "reserve_ChargingProtectOff")]
        public bool IsReserveChargingProtectOff { get; set; }

        [Option("reset_function_key", Required = false, HelpText = "reset_function_key")]
        public bool IsResetFunctionKey { get; set; }

        [Option("resume_default_function_key", Required = false, HelpText = "resume_default_function_key")]
        public bool IsResumeDefaultFunctionKey { get; set; }

        [Option("pin_app_info", Required = false, HelpText = "pin_app_info")]
        public string PinAppInfo { get; set; }

        /// <summary>
        /// Accepts either the short form -i or the long form --intent, followed by an integer.
        /// </summary>
        [Option('i',"intent", Required = false, HelpText = "intent to fe page")]
        public int PageIntent { get; set; }
        
        [Option("action_changed", Required = false, HelpText = "install or uninstall")]
        public bool IsActionChanged { get; set; }

        [Option("open_charging_protect", Required = false, HelpText = "open_charging_protect")]
        public bool IsOpenChargingProtect { get; set; }
    }
}
