namespace ElleLin.Resx {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert.
    // ausgelöst durch ein Tool wie ResGen oder Visual Studio.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der Option /str erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElleLin.Resx.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Touch Dialog ähnelt.
        /// </summary>
        public static string action_settings {
            get {
                return ResourceManager.GetString("action_settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die © 20&lt;yy&gt; Brimeto Inc. Alle Rechte vorbehalten. ähnelt.
        /// </summary>
        public static string all_rights_res {
            get {
                return ResourceManager.GetString("all_rights_res", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieser Empfänger verwendet bereits eine bestehende Verbindung von einem anderen Gerät ähnelt.
        /// </summary>
        public static string already_connected {
            get {
                return ResourceManager.GetString("already_connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Aufruf ist zu spät oder die Messung ist nicht gestoppt ähnelt.
        /// </summary>
        public static string already_resumed {
            get {
                return ResourceManager.GetString("already_resumed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Brimeto_TDL ähnelt.
        /// </summary>
        public static string antenna_file_name {
            get {
                return ResourceManager.GetString("antenna_file_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Antenne ähnelt.
        /// </summary>
        public static string antenna_header {
            get {
                return ResourceManager.GetString("antenna_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Antenne hinzufügen ähnelt.
        /// </summary>
        public static string ap_add {
            get {
                return ResourceManager.GetString("ap_add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Antenne ähnelt.
        /// </summary>
        public static string ap_title {
            get {
                return ResourceManager.GetString("ap_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ElleLin ähnelt.
        /// </summary>
        public static string app_name {
            get {
                return ResourceManager.GetString("app_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Version &lt;---&gt; ähnelt.
        /// </summary>
        public static string appVersion {
            get {
                return ResourceManager.GetString("appVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Apex Sitestar 600/600+ ähnelt.
        /// </summary>
        public static string array_measuredTo_0 {
            get {
                return ResourceManager.GetString("array_measuredTo_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Antemove 2.0 ähnelt.
        /// </summary>
        public static string array_measuredTo_1 {
            get {
                return ResourceManager.GetString("array_measuredTo_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GeoDP ähnelt.
        /// </summary>
        public static string array_measuredTo_2 {
            get {
                return ResourceManager.GetString("array_measuredTo_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Onsite Calibration ähnelt.
        /// </summary>
        public static string array_measurementMethod_0 {
            get {
                return ResourceManager.GetString("array_measurementMethod_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Switching Tube ähnelt.
        /// </summary>
        public static string array_measurementMethod_1 {
            get {
                return ResourceManager.GetString("array_measurementMethod_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Apex Sitestar 600/600+ ähnelt.
        /// </summary>
        public static string array_type_0 {
            get {
                return ResourceManager.GetString("array_type_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Antemove 2.0 ähnelt.
        /// </summary>
        public static string array_type_1 {
            get {
                return ResourceManager.GetString("array_type_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die mm ähnelt.
        /// </summary>
        public static string array_units_0 {
            get {
                return ResourceManager.GetString("array_units_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die inch ähnelt.
        /// </summary>
        public static string array_units_1 {
            get {
                return ResourceManager.GetString("array_units_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Empfängergerät automatisch speichern ähnelt.
        /// </summary>
        public static string auto_store {
            get {
                return ResourceManager.GetString("auto_store", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erkannte Geräte ähnelt.
        /// </summary>
        public static string available_devices {
            get {
                return ResourceManager.GetString("available_devices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Winkel ähnelt.
        /// </summary>
        public static string azimuth_header {
            get {
                return ResourceManager.GetString("azimuth_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BeiDou ähnelt.
        /// </summary>
        public static string beiDou {
            get {
                return ResourceManager.GetString("beiDou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ElleLin ist für die Datensammlung optimiert und im Hintergrund geöffnet ähnelt.
        /// </summary>
        public static string bg_service_message {
            get {
                return ResourceManager.GetString("bg_service_message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ElleLin im Hintergrund geöffnet ähnelt.
        /// </summary>
        public static string bg_service_title {
            get {
                return ResourceManager.GetString("bg_service_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Verbindung wurde verloren oder geschlossen,
        ///möglicherweise außerhalb der Reichweite, das Gerät ist ausgeschaltet oder der Akku ist leer.
        /// ähnelt.
        /// </summary>
        public static string bt_disconnected {
            get {
                return ResourceManager.GetString("bt_disconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbindung verloren oder geschlossen ähnelt.
        /// </summary>
        public static string bt_disconnected_title {
            get {
                return ResourceManager.GetString("bt_disconnected_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Android-Standortberechtigung erteilt ähnelt.
        /// </summary>
        public static string Bt_location_permission {
            get {
                return ResourceManager.GetString("Bt_location_permission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die akzeptieren ähnelt.
        /// </summary>
        public static string btn_text_accept {
            get {
                return ResourceManager.GetString("btn_text_accept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die abbrechen ähnelt.
        /// </summary>
        public static string btn_text_cancel {
            get {
                return ResourceManager.GetString("btn_text_cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ablehnen ähnelt.
        /// </summary>
        public static string btn_text_decline {
            get {
                return ResourceManager.GetString("btn_text_decline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schalten Sie Bluetooth auf Ihrem Mobilgerät ein und aktivieren Sie die Erkennung ähnelt.
        /// </summary>
        public static string btTurnOnBody {
            get {
                return ResourceManager.GetString("btTurnOnBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bluetooth ist ausgeschaltet ähnelt.
        /// </summary>
        public static string btTurnOnTitle {
            get {
                return ResourceManager.GetString("btTurnOnTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abbrechen ähnelt.
        /// </summary>
        public static string cancel_autoconnect {
            get {
                return ResourceManager.GetString("cancel_autoconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbindung zur Antenne wird hergestellt ähnelt.
        /// </summary>
        public static string catalyst_antenna_connected {
            get {
                return ResourceManager.GetString("catalyst_antenna_connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Empfänger ist verbunden, hat aber nur eine ungenaue Position (&gt;2m SEP). Muss sich im Freien bewegen, um die Verbindung wiederherzustellen ähnelt.
        /// </summary>
        public static string catalyst_connected_but_not_accurate {
            get {
                return ResourceManager.GetString("catalyst_connected_but_not_accurate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datei schließen? ähnelt.
        /// </summary>
        public static string close_file_mess {
            get {
                return ResourceManager.GetString("close_file_mess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datei schließen ähnelt.
        /// </summary>
        public static string close_file_title {
            get {
                return ResourceManager.GetString("close_file_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie diesen Punkt verwerfen? ähnelt.
        /// </summary>
        public static string completing_discard_mess {
            get {
                return ResourceManager.GetString("completing_discard_mess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abschluss der Messung ähnelt.
        /// </summary>
        public static string completing_epoch {
            get {
                return ResourceManager.GetString("completing_epoch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abschluss. Messung mit aktuellen Epochen? ähnelt.
        /// </summary>
        public static string completing_epoch_mess {
            get {
                return ResourceManager.GetString("completing_epoch_mess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie diesen Punkt speichern und den Vorgang abschließen? ähnelt.
        /// </summary>
        public static string completing_store_mess {
            get {
                return ResourceManager.GetString("completing_store_mess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte verbinden Sie sich mit einem Empfänger bevor Sie eine Umfrage beginnen ähnelt.
        /// </summary>
        public static string connect_to_receiver {
            get {
                return ResourceManager.GetString("connect_to_receiver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbunden ähnelt.
        /// </summary>
        public static string connected {
            get {
                return ResourceManager.GetString("connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umfrage fortsetzen ähnelt.
        /// </summary>
        public static string continue_survey {
            get {
                return ResourceManager.GetString("continue_survey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lesen der Konfigurationsdateien. Bitte warten Sie... ähnelt.
        /// </summary>
        public static string convergence_mess {
            get {
                return ResourceManager.GetString("convergence_mess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die © Copyright Brimeto Inc. 2011 ähnelt.
        /// </summary>
        public static string copy_right {
            get {
                return ResourceManager.GetString("copy_right", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Dateien löschen ähnelt.
        /// </summary>
        public static string delete_all_files {
            get {
                return ResourceManager.GetString("delete_all_files", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Umfragedaten werden gelöscht. Sind Sie sicher? ähnelt.
        /// </summary>
        public static string delete_dialog_body {
            get {
                return ResourceManager.GetString("delete_dialog_body", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete Bestätigung erforderlich ähnelt.
        /// </summary>
        public static string delete_dialog_title {
            get {
                return ResourceManager.GetString("delete_dialog_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dateien löschen: %s ähnelt.
        /// </summary>
        public static string delete_progress {
            get {
                return ResourceManager.GetString("delete_progress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dateilöschung gestartet ähnelt.
        /// </summary>
        public static string delete_started {
            get {
                return ResourceManager.GetString("delete_started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beschreibung ähnelt.
        /// </summary>
        public static string desc {
            get {
                return ResourceManager.GetString("desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Logo der App ähnelt.
        /// </summary>
        public static string desc_app_logo {
            get {
                return ResourceManager.GetString("desc_app_logo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Batterie ähnelt.
        /// </summary>
        public static string desc_battery_icon {
            get {
                return ResourceManager.GetString("desc_battery_icon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        public static string desc_delete {
            get {
                return ResourceManager.GetString("desc_delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suche nach Empfänger ähnelt.
        /// </summary>
        public static string desc_scan_for_receiver {
            get {
                return ResourceManager.GetString("desc_scan_for_receiver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statische Informationen ähnelt.
        /// </summary>
        public static string desc_static_info {
            get {
                return ResourceManager.GetString("desc_static_info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Brimeto-Logo ähnelt.
        /// </summary>
        public static string desc_trim_logo {
            get {
                return ResourceManager.GetString("desc_trim_logo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einstellungen für Entwickler ähnelt.
        /// </summary>
        public static string developerGate {
            get {
                return ResourceManager.GetString("developerGate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standardeinstellungen wiederherstellen ähnelt.
        /// </summary>
        public static string DeveloperGatewayRestoreDefaultSettings {
            get {
                return ResourceManager.GetString("DeveloperGatewayRestoreDefaultSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entwicklereinstellungen aktivieren ähnelt.
        /// </summary>
        public static string devGateActionCode {
            get {
                return ResourceManager.GetString("devGateActionCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entwicklereinstellungen wurden aktiviert ähnelt.
        /// </summary>
        public static string devGateHint {
            get {
                return ResourceManager.GetString("devGateHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BT-Empfängername einbeziehen (Regex) ähnelt.
        /// </summary>
        public static string devSettingsBTNameFilter {
            get {
                return ResourceManager.GetString("devSettingsBTNameFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Logdateien aus TDL löschen ähnelt.
        /// </summary>
        public static string devSettingsTDLLoggingDelete {
            get {
                return ResourceManager.GetString("devSettingsTDLLoggingDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TPSDK Protokollierung aktivieren ähnelt.
        /// </summary>
        public static string devSettingsTPSDKLogging {
            get {
                return ResourceManager.GetString("devSettingsTPSDKLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Logdateien aus dem TPSDK löschen ähnelt.
        /// </summary>
        public static string devSettingsTPSDKLoggingDelete {
            get {
                return ResourceManager.GetString("devSettingsTPSDKLoggingDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Telefontastatur für die Texteingabe verwenden ähnelt.
        /// </summary>
        public static string devSettingsUsePhoneKeyboard {
            get {
                return ResourceManager.GetString("devSettingsUsePhoneKeyboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Batteriestand ist kritisch ähnelt.
        /// </summary>
        public static string dialog_battery_critical {
            get {
                return ResourceManager.GetString("dialog_battery_critical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Batterie ist kritisch. Bitte schließen Sie das Brimeto  DL und beenden Sie Ihre Arbeit. Die Ladung wird bald nicht mehr für den Betrieb ausreichen. ähnelt.
        /// </summary>
        public static string dialog_battery_critical_body {
            get {
                return ResourceManager.GetString("dialog_battery_critical_body", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die App-Diagnose-Cache löschen? ähnelt.
        /// </summary>
        public static string dialog_bt_cache_del_mess {
            get {
                return ResourceManager.GetString("dialog_bt_cache_del_mess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die App-Cache-Reset ähnelt.
        /// </summary>
        public static string dialog_bt_cache_del_title {
            get {
                return ResourceManager.GetString("dialog_bt_cache_del_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieses Gerät unterstützt kein Bluetooth ähnelt.
        /// </summary>
        public static string dialog_bt_unavail {
            get {
                return ResourceManager.GetString("dialog_bt_unavail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eine Punktreferenz ist bereits definiert. Um einen neuen Punkt zu definieren, stoppen Sie die aktuelle Umfrage und starten Sie eine neue ähnelt.
        /// </summary>
        public static string dialog_ref_mess {
            get {
                return ResourceManager.GetString("dialog_ref_mess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es gibt bereits eine laufende Umfrage. Sind Sie sicher, dass Sie die laufende Umfrage beenden und eine andere starten möchten? ähnelt.
        /// </summary>
        public static string dialog_survey_running_body {
            get {
                return ResourceManager.GetString("dialog_survey_running_body", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umfrage läuft ähnelt.
        /// </summary>
        public static string dialog_survey_running_title {
            get {
                return ResourceManager.GetString("dialog_survey_running_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dateiliste wird geladen ähnelt.
        /// </summary>
        public static string dialog_text_loading {
            get {
                return ResourceManager.GetString("dialog_text_loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwerfen ähnelt.
        /// </summary>
        public static string discard {
            get {
                return ResourceManager.GetString("discard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trennen ähnelt.
        /// </summary>
        public static string disconnect {
            get {
                return ResourceManager.GetString("disconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neu scannen ähnelt.
        /// </summary>
        public static string disconnect_new_scan {
            get {
                return ResourceManager.GetString("disconnect_new_scan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trennen und wechseln ähnelt.
        /// </summary>
        public static string disconnect_switch_recv {
            get {
                return ResourceManager.GetString("disconnect_switch_recv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhe ähnelt.
        /// </summary>
        public static string elevation_header {
            get {
                return ResourceManager.GetString("elevation_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhenmaske ähnelt.
        /// </summary>
        public static string elevation_mask {
            get {
                return ResourceManager.GetString("elevation_mask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhenmaskeneinstellung muss &gt;=0 und &lt;= 10  Grad ähnelt.
        /// </summary>
        public static string elevation_mask_error {
            get {
                return ResourceManager.GetString("elevation_mask_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail hinzufügt ähnelt.
        /// </summary>
        public static string email_add {
            get {
                return ResourceManager.GetString("email_add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Details finden Sie in der Sitestar-Dokumentation und Sitestar-Betriebsanleitung. Bitte lesen Sie vor dem Gebrauch der Anwendung ähnelt.
        /// </summary>
        public static string email_body {
            get {
                return ResourceManager.GetString("email_body", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail ähnelt.
        /// </summary>
        public static string email_title {
            get {
                return ResourceManager.GetString("email_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leer ähnelt.
        /// </summary>
        public static string empty {
            get {
                return ResourceManager.GetString("empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ende ähnelt.
        /// </summary>
        public static string end {
            get {
                return ResourceManager.GetString("end", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte geben Sie einen Punktnamen ein ähnelt.
        /// </summary>
        public static string enter_point_name {
            get {
                return ResourceManager.GetString("enter_point_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte geben Sie %1$s ein ähnelt.
        /// </summary>
        public static string enter_value_for {
            get {
                return ResourceManager.GetString("enter_value_for", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Achtung! ähnelt.
        /// </summary>
        public static string error {
            get {
                return ResourceManager.GetString("error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-Mail hinzufügen ähnelt.
        /// </summary>
        public static string eu_add {
            get {
                return ResourceManager.GetString("eu_add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endbenutzerlizenzvereinbarung ähnelt.
        /// </summary>
        public static string eu_title {
            get {
                return ResourceManager.GetString("eu_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eula.html ähnelt.
        /// </summary>
        public static string eula_define {
            get {
                return ResourceManager.GetString("eula_define", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erweiterte Einstellungen: Geofence ähnelt.
        /// </summary>
        public static string ex_geofence {
            get {
                return ResourceManager.GetString("ex_geofence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erweiterte Einstellungen: Ungültige Zeit angegeben ähnelt.
        /// </summary>
        public static string ex_inv_time {
            get {
                return ResourceManager.GetString("ex_inv_time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erweiterte Einstellungen: Bereits abgethanen ähnelt.
        /// </summary>
        public static string ex_sur_already {
            get {
                return ResourceManager.GetString("ex_sur_already", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erweiterte Einstellungen: Keine Umfrage im Gange ähnelt.
        /// </summary>
        public static string ex_sur_no_run {
            get {
                return ResourceManager.GetString("ex_sur_no_run", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorsicht. Die Verbindung kann nicht schließen, ohne die Messung im Gange halten! ähnelt.
        /// </summary>
        public static string exit_con_message {
            get {
                return ResourceManager.GetString("exit_con_message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorsicht. Der Beenden-Button kann nicht verwendet werden, bevor der Datensatz angehalten wird. ähnelt.
        /// </summary>
        public static string exit_con_message2 {
            get {
                return ResourceManager.GetString("exit_con_message2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbindung ist beendet ähnelt.
        /// </summary>
        public static string exit_con_title {
            get {
                return ResourceManager.GetString("exit_con_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sind Sie sicher, dass Sie mit den zuvor gespeicherten Einstellungen fortfahren möchten? ähnelt.
        /// </summary>
        public static string exit_dialog_Message {
            get {
                return ResourceManager.GetString("exit_dialog_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nein ähnelt.
        /// </summary>
        public static string exit_dialog_no {
            get {
                return ResourceManager.GetString("exit_dialog_no", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ja ähnelt.
        /// </summary>
        public static string exit_dialog_ok {
            get {
                return ResourceManager.GetString("exit_dialog_ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Achtung ähnelt.
        /// </summary>
        public static string exit_dialog_title {
            get {
                return ResourceManager.GetString("exit_dialog_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie erhalten eine Fehlermeldung während der Erstkonfiguration, Achtung: Alle aktuellen Einstellungen werden überschrieben? ähnelt.
        /// </summary>
        public static string exit_dialog_yes {
            get {
                return ResourceManager.GetString("exit_dialog_yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler bei der Initialisierung ähnelt.
        /// </summary>
        public static string exit_init_error {
            get {
                return ResourceManager.GetString("exit_init_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum ähnelt.
        /// </summary>
        public static string file_date_header {
            get {
                return ResourceManager.GetString("file_date_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dateimanager ähnelt.
        /// </summary>
        public static string file_manager {
            get {
                return ResourceManager.GetString("file_manager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Größe ähnelt.
        /// </summary>
        public static string file_size_header {
            get {
                return ResourceManager.GetString("file_size_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ein Firmware-Update auf Ihrem Empfänger ist verfügbar. Wir empfehlen, die neue Firmware zu installieren, um Ihre App ordnungsgemäß zu unterstützen. ähnelt.
        /// </summary>
        public static string FwUpdateRecommended {
            get {
                return ResourceManager.GetString("FwUpdateRecommended", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Galileo ähnelt.
        /// </summary>
        public static string galileo {
            get {
                return ResourceManager.GetString("galileo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Protokollierung von Problemen ist aktiviert ähnelt.
        /// </summary>
        public static string generalProblemLoggingEnabled {
            get {
                return ResourceManager.GetString("generalProblemLoggingEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbunden: % s ähnelt.
        /// </summary>
        public static string global_status_connected {
            get {
                return ResourceManager.GetString("global_status_connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GLONASS ähnelt.
        /// </summary>
        public static string glonass {
            get {
                return ResourceManager.GetString("glonass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GPS ähnelt.
        /// </summary>
        public static string gps {
            get {
                return ResourceManager.GetString("gps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nicht unterstützt: Die Geräte-ID "%1$s" unterstützt das Neigungsmessmodul nicht ähnelt.
        /// </summary>
        public static string hardware_not_supporting_catalyst {
            get {
                return ResourceManager.GetString("hardware_not_supporting_catalyst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhe ähnelt.
        /// </summary>
        public static string height {
            get {
                return ResourceManager.GetString("height", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Über. ähnelt.
        /// </summary>
        public static string help_about {
            get {
                return ResourceManager.GetString("help_about", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontaktieren Sie uns ähnelt.
        /// </summary>
        public static string help_contact_us {
            get {
                return ResourceManager.GetString("help_contact_us", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hilfe ähnelt.
        /// </summary>
        public static string help_header {
            get {
                return ResourceManager.GetString("help_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hilfe und FAQ ähnelt.
        /// </summary>
        public static string help_help_faq {
            get {
                return ResourceManager.GetString("help_help_faq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Feedback senden ähnelt.
        /// </summary>
        public static string help_send_feed_back {
            get {
                return ResourceManager.GetString("help_send_feed_back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import fehlgeschlagen. Ein Synchronisationsfehler kann die Ursache sein ähnelt.
        /// </summary>
        public static string import_failed {
            get {
                return ResourceManager.GetString("import_failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kataloge importieren ähnelt.
        /// </summary>
        public static string import_progress {
            get {
                return ResourceManager.GetString("import_progress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Interner Fehler; ähnelt.
        /// </summary>
        public static string internal_error {
            get {
                return ResourceManager.GetString("internal_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ungültiger Geräteaktionscode ähnelt.
        /// </summary>
        public static string invalidDevActionCode {
            get {
                return ResourceManager.GetString("invalidDevActionCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IRNSS ähnelt.
        /// </summary>
        public static string irnss {
            get {
                return ResourceManager.GetString("irnss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mittel L1 C / No ähnelt.
        /// </summary>
        public static string l1snr_header {
            get {
                return ResourceManager.GetString("l1snr_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die L2C ähnelt.
        /// </summary>
        public static string l2c {
            get {
                return ResourceManager.GetString("l2c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die L2P ähnelt.
        /// </summary>
        public static string l2p {
            get {
                return ResourceManager.GetString("l2p", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mittel L2 C / No ähnelt.
        /// </summary>
        public static string l2snr_header {
            get {
                return ResourceManager.GetString("l2snr_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die L5 ähnelt.
        /// </summary>
        public static string l5 {
            get {
                return ResourceManager.GetString("l5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erste Schritte ähnelt.
        /// </summary>
        public static string Lets_GetStartedTitle {
            get {
                return ResourceManager.GetString("Lets_GetStartedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Protokollierungsintervall ähnelt.
        /// </summary>
        public static string logging_interval {
            get {
                return ResourceManager.GetString("logging_interval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ElleLin wird aufgrund wenig Speicher geschlossen ähnelt.
        /// </summary>
        public static string low_mem_body {
            get {
                return ResourceManager.GetString("low_mem_body", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die wenig Speicher ähnelt.
        /// </summary>
        public static string low_mem_heading {
            get {
                return ResourceManager.GetString("low_mem_heading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Punktmessung abgebrochen ähnelt.
        /// </summary>
        public static string meas_cancelled {
            get {
                return ResourceManager.GetString("meas_cancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umfrage läuft ähnelt.
        /// </summary>
        public static string meas_running {
            get {
                return ResourceManager.GetString("meas_running", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Begonnen Umfrage ähnelt.
        /// </summary>
        public static string meas_started {
            get {
                return ResourceManager.GetString("meas_started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statische Messung wird gestoppt ähnelt.
        /// </summary>
        public static string meas_stopped {
            get {
                return ResourceManager.GetString("meas_stopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statische Messung wird gestoppt und gespeichert ähnelt.
        /// </summary>
        public static string meas_stored {
            get {
                return ResourceManager.GetString("meas_stored", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Messung ähnelt.
        /// </summary>
        public static string measure_header {
            get {
                return ResourceManager.GetString("measure_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Messpunkt ähnelt.
        /// </summary>
        public static string measure_point {
            get {
                return ResourceManager.GetString("measure_point", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die gemessen bis ähnelt.
        /// </summary>
        public static string measured_to {
            get {
                return ResourceManager.GetString("measured_to", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Messung ähnelt.
        /// </summary>
        public static string measurement_header {
            get {
                return ResourceManager.GetString("measurement_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Messmethode ist nur auf GPS eingestellt, weil multi-Konstellation nicht verfügbar ist ähnelt.
        /// </summary>
        public static string measurement_method {
            get {
                return ResourceManager.GetString("measurement_method", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Messungen: Timer ähnelt.
        /// </summary>
        public static string measurement_timer_header {
            get {
                return ResourceManager.GetString("measurement_timer_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die verfügbarer Speicher ähnelt.
        /// </summary>
        public static string mem_avail {
            get {
                return ResourceManager.GetString("mem_avail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die - ähnelt.
        /// </summary>
        public static string minus {
            get {
                return ResourceManager.GetString("minus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehlende Erlaubnis ähnelt.
        /// </summary>
        public static string missingPermissions {
            get {
                return ResourceManager.GetString("missingPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die n.a ähnelt.
        /// </summary>
        public static string na {
            get {
                return ResourceManager.GetString("na", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NA hinzufügen ähnelt.
        /// </summary>
        public static string na_add {
            get {
                return ResourceManager.GetString("na_add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die geographische Änderung ähnelt.
        /// </summary>
        public static string na_title {
            get {
                return ResourceManager.GetString("na_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Keine Dateien gefunden ähnelt.
        /// </summary>
        public static string no_files_found {
            get {
                return ResourceManager.GetString("no_files_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben noch keine Geräte verbunden ähnelt.
        /// </summary>
        public static string NoRecentReceivers {
            get {
                return ResourceManager.GetString("NoRecentReceivers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die nicht mit dem Gerät ähnelt.
        /// </summary>
        public static string notconnected {
            get {
                return ResourceManager.GetString("notconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Besetzungszeit ähnelt.
        /// </summary>
        public static string occupation_time {
            get {
                return ResourceManager.GetString("occupation_time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Optionen ähnelt.
        /// </summary>
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Teilenummer ähnelt.
        /// </summary>
        public static string part_number {
            get {
                return ResourceManager.GetString("part_number", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PDOP wert ist zu hoch! ähnelt.
        /// </summary>
        public static string pdop_high_mess {
            get {
                return ResourceManager.GetString("pdop_high_mess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sind Sie sicher, dass Sie fortfahren möchten? ähnelt.
        /// </summary>
        public static string pdop_high_title {
            get {
                return ResourceManager.GetString("pdop_high_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kein PDOP-Wert verfügbar ist! ähnelt.
        /// </summary>
        public static string pdop_na_mess {
            get {
                return ResourceManager.GetString("pdop_na_mess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sind Sie sicher, dass Sie fortfahren möchten? ähnelt.
        /// </summary>
        public static string pdop_na_title {
            get {
                return ResourceManager.GetString("pdop_na_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PDOP: % 1d ähnelt.
        /// </summary>
        public static string pdop_txt {
            get {
                return ResourceManager.GetString("pdop_txt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PDOP ähnelt.
        /// </summary>
        public static string pdop_warning {
            get {
                return ResourceManager.GetString("pdop_warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die + ähnelt.
        /// </summary>
        public static string plus {
            get {
                return ResourceManager.GetString("plus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Punkt ähnelt.
        /// </summary>
        public static string point {
            get {
                return ResourceManager.GetString("point", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Code: ähnelt.
        /// </summary>
        public static string point_code {
            get {
                return ResourceManager.GetString("point_code", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name des Punktes ähnelt.
        /// </summary>
        public static string point_name {
            get {
                return ResourceManager.GetString("point_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbindung ähnelt.
        /// </summary>
        public static string progress_connecting {
            get {
                return ResourceManager.GetString("progress_connecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbindung zum Empfänger wird hergestellt ähnelt.
        /// </summary>
        public static string progress_connecting_body {
            get {
                return ResourceManager.GetString("progress_connecting_body", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trennung ähnelt.
        /// </summary>
        public static string progress_disconnecting {
            get {
                return ResourceManager.GetString("progress_disconnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbindung zum Empfänger wird getrennt ähnelt.
        /// </summary>
        public static string progress_disconnecting_body {
            get {
                return ResourceManager.GetString("progress_disconnecting_body", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umfrage beginnen ähnelt.
        /// </summary>
        public static string progress_survey {
            get {
                return ResourceManager.GetString("progress_survey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Starten Sie im Freien blockieren, während die Messung an die Vermessung Server gesendet wird ähnelt.
        /// </summary>
        public static string progress_survey_body {
            get {
                return ResourceManager.GetString("progress_survey_body", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die QZSS ähnelt.
        /// </summary>
        public static string qzss {
            get {
                return ResourceManager.GetString("qzss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Empfängerverwaltung ähnelt.
        /// </summary>
        public static string rec_manager {
            get {
                return ResourceManager.GetString("rec_manager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Letzte Verbindung ähnelt.
        /// </summary>
        public static string recently_connected {
            get {
                return ResourceManager.GetString("recently_connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kürzlich verwendete Empfänger ähnelt.
        /// </summary>
        public static string RecentlyUsedReceivers {
            get {
                return ResourceManager.GetString("RecentlyUsedReceivers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbleibende ähnelt.
        /// </summary>
        public static string remaining {
            get {
                return ResourceManager.GetString("remaining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auf Standard zurücksetzen ähnelt.
        /// </summary>
        public static string reset_default {
            get {
                return ResourceManager.GetString("reset_default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Messung neu starten ähnelt.
        /// </summary>
        public static string Restart_header {
            get {
                return ResourceManager.GetString("Restart_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Messung neu starten ähnelt.
        /// </summary>
        public static string RestartSurvey {
            get {
                return ResourceManager.GetString("RestartSurvey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lebenslauf ähnelt.
        /// </summary>
        public static string resume {
            get {
                return ResourceManager.GetString("resume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Vermessung im Gange fortsetzen? ähnelt.
        /// </summary>
        public static string resume_mess {
            get {
                return ResourceManager.GetString("resume_mess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzahl der Satelliten ähnelt.
        /// </summary>
        public static string sat_util_header {
            get {
                return ResourceManager.GetString("sat_util_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satelliten-Grafik ähnelt.
        /// </summary>
        public static string satellite_graph {
            get {
                return ResourceManager.GetString("satellite_graph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satellitenmaske ähnelt.
        /// </summary>
        public static string satellite_mask {
            get {
                return ResourceManager.GetString("satellite_mask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satelliten-SNR ähnelt.
        /// </summary>
        public static string satellite_snr {
            get {
                return ResourceManager.GetString("satellite_snr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satelliten Status ähnelt.
        /// </summary>
        public static string satellite_status {
            get {
                return ResourceManager.GetString("satellite_status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SBAS ähnelt.
        /// </summary>
        public static string sbas {
            get {
                return ResourceManager.GetString("sbas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scannen Sie nach Empfänger ähnelt.
        /// </summary>
        public static string scan_for_receivers {
            get {
                return ResourceManager.GetString("scan_for_receivers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte wählen Sie zuerst mindestens eine Datei aus ähnelt.
        /// </summary>
        public static string select_one_file {
            get {
                return ResourceManager.GetString("select_one_file", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Senden Sie uns BUG Report ähnelt.
        /// </summary>
        public static string send_fb {
            get {
                return ResourceManager.GetString("send_fb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Herzlichen Glückwunsch, Sie verwenden Brimeto TDL App! Wir sind immer für Sie da, um das Beste zu tun, So senden Sie uns Ihr Feedback. Wir packen die Protokolle, um Ihnen helfen und verwenden Sie Ihre Rückmeldung ähnelt.
        /// </summary>
        public static string send_fb_email {
            get {
                return ResourceManager.GetString("send_fb_email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Senden Sie Protokolldatei ähnelt.
        /// </summary>
        public static string sendLogFile {
            get {
                return ResourceManager.GetString("sendLogFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Seriennummer ähnelt.
        /// </summary>
        public static string serial_number {
            get {
                return ResourceManager.GetString("serial_number", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Empfängerwerte wurden nicht geändert ähnelt.
        /// </summary>
        public static string setting_unchanged {
            get {
                return ResourceManager.GetString("setting_unchanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geräteeinstellungen ähnelt.
        /// </summary>
        public static string settings_header {
            get {
                return ResourceManager.GetString("settings_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Receiver-Manager ähnelt.
        /// </summary>
        public static string settings_receiver_manager {
            get {
                return ResourceManager.GetString("settings_receiver_manager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umfragestil ähnelt.
        /// </summary>
        public static string settings_survey_style {
            get {
                return ResourceManager.GetString("settings_survey_style", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeichen ähnelt.
        /// </summary>
        public static string sign {
            get {
                return ResourceManager.GetString("sign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Skyplot ähnelt.
        /// </summary>
        public static string skyplot {
            get {
                return ResourceManager.GetString("skyplot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mittelwert C / No ähnelt.
        /// </summary>
        public static string snr_header {
            get {
                return ResourceManager.GetString("snr_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dienst stoppen ähnelt.
        /// </summary>
        public static string stop_service {
            get {
                return ResourceManager.GetString("stop_service", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statische Messung stoppen ähnelt.
        /// </summary>
        public static string stop_static {
            get {
                return ResourceManager.GetString("stop_static", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sind Sie sicher, dass Sie die aktuelle statische Messung stoppen möchten? ähnelt.
        /// </summary>
        public static string stop_static_mess {
            get {
                return ResourceManager.GetString("stop_static_mess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Speicherung erfordert Berechtigung. Um fortzufahren, erteilen Sie bitte die Androidberechtigung. ähnelt.
        /// </summary>
        public static string storage_permission {
            get {
                return ResourceManager.GetString("storage_permission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Speichern ähnelt.
        /// </summary>
        public static string store {
            get {
                return ResourceManager.GetString("store", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie diesen Punkt speichern? ähnelt.
        /// </summary>
        public static string store_mess {
            get {
                return ResourceManager.GetString("store_mess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Speichern ähnelt.
        /// </summary>
        public static string store_title {
            get {
                return ResourceManager.GetString("store_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exakte Umfrage gestartet ähnelt.
        /// </summary>
        public static string survey_fast_started {
            get {
                return ResourceManager.GetString("survey_fast_started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umfrage läuft ähnelt.
        /// </summary>
        public static string survey_running {
            get {
                return ResourceManager.GetString("survey_running", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umfrage gestartet ähnelt.
        /// </summary>
        public static string survey_started {
            get {
                return ResourceManager.GetString("survey_started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umfrage wird gestoppt ähnelt.
        /// </summary>
        public static string survey_stopped {
            get {
                return ResourceManager.GetString("survey_stopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umfrage wird gestoppt und gespeichert ähnelt.
        /// </summary>
        public static string survey_stopped_stored {
            get {
                return ResourceManager.GetString("survey_stopped_stored", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Syncronisation fehlgeschlagen. Daten können iTwo nicht erreichen ähnelt.
        /// </summary>
        public static string sync_failed {
            get {
                return ResourceManager.GetString("sync_failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datensynchronisation ähnelt.
        /// </summary>
        public static string sync_header {
            get {
                return ResourceManager.GetString("sync_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sendedaten ähnelt.
        /// </summary>
        public static string sync_progress {
            get {
                return ResourceManager.GetString("sync_progress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die T4SV ähnelt.
        /// </summary>
        public static string t4sv {
            get {
                return ResourceManager.GetString("t4sv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die t5sv ähnelt.
        /// </summary>
        public static string t5sv {
            get {
                return ResourceManager.GetString("t5sv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die t6sv ähnelt.
        /// </summary>
        public static string t6sv {
            get {
                return ResourceManager.GetString("t6sv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeit 4SV ähnelt.
        /// </summary>
        public static string time_4sv {
            get {
                return ResourceManager.GetString("time_4sv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeit 5SV ähnelt.
        /// </summary>
        public static string time_5sv {
            get {
                return ResourceManager.GetString("time_5sv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeit 6SV ähnelt.
        /// </summary>
        public static string time_6sv {
            get {
                return ResourceManager.GetString("time_6sv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitüberschreitung ähnelt.
        /// </summary>
        public static string time_out {
            get {
                return ResourceManager.GetString("time_out", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statische Zeitüberschreitung ähnelt.
        /// </summary>
        public static string time_static {
            get {
                return ResourceManager.GetString("time_static", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitüberschreitung muss &gt; 0 und &lt;=1.000 Sekunden. ähnelt.
        /// </summary>
        public static string timer_limit {
            get {
                return ResourceManager.GetString("timer_limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TPSDK ist aktiviert ähnelt.
        /// </summary>
        public static string tpsdk {
            get {
                return ResourceManager.GetString("tpsdk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TPSDK-Protokollierung ist aktiviert ähnelt.
        /// </summary>
        public static string tpsdkLoggingActivated {
            get {
                return ResourceManager.GetString("tpsdkLoggingActivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Type: ähnelt.
        /// </summary>
        public static string type {
            get {
                return ResourceManager.GetString("type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die vergangene zwei Versuche nicht in der Lage, mit dem Gerät zu verbinden ähnelt.
        /// </summary>
        public static string unable_to_connect {
            get {
                return ResourceManager.GetString("unable_to_connect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einheiten: ähnelt.
        /// </summary>
        public static string units {
            get {
                return ResourceManager.GetString("units", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhenmaske ähnelt.
        /// </summary>
        public static string units_elev_mask {
            get {
                return ResourceManager.GetString("units_elev_mask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dateimanager ähnelt.
        /// </summary>
        public static string utilities_file_manager {
            get {
                return ResourceManager.GetString("utilities_file_manager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Utilities ähnelt.
        /// </summary>
        public static string utilities_header {
            get {
                return ResourceManager.GetString("utilities_header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Daten freigeben ähnelt.
        /// </summary>
        public static string utilities_share_data_files {
            get {
                return ResourceManager.GetString("utilities_share_data_files", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Version 2019.01/0.0.1-KOR1.0(1574) ähnelt.
        /// </summary>
        public static string version_text {
            get {
                return ResourceManager.GetString("version_text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Warten auf Messung ähnelt.
        /// </summary>
        public static string wait_state {
            get {
                return ResourceManager.GetString("wait_state", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Welches Gerät möchten Sie verbinden? ähnelt.
        /// </summary>
        public static string WhichOneToConnect {
            get {
                return ResourceManager.GetString("WhichOneToConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergeben kein gültiger Code. Entwicklereinstellungen wurden deaktiviert ähnelt.
        /// </summary>
        public static string wrongDevCodeDisabled {
            get {
                return ResourceManager.GetString("wrongDevCodeDisabled", resourceCulture);
            }
        }
    }
}
