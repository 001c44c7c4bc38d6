namespace PrinterSdk
{
    /// <summary>
    /// The driver settings of current_setting.ini under the SDK's names: the Init settings of the
    /// menu and the service.
    /// </summary>
    public struct UpdDriverFormat
    {
        public int Initialize, PaperSetting, PaperWidth, ReversePrint, Density, Compress, WaterMark, E_journal, Autores, First,
            Reduction, Drawer, Saving, Log, Remove, GrayDensity, Timeout, Mode, HalfTone, Threshold;
        public string InitFile;
    }
}
