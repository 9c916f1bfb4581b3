// Stand-in for ZXing.Net.Maui (BarcodeFormat, BarcodeReaderOptions, BarcodeResult, BarcodeDetectionEventArgs).
namespace ZXing.Net.Maui
{
    /// <summary>
    /// Only three formats here; ZXing.Net.Maui defines many more, such as Code128.
    /// </summary>
    [Flags]
    public enum BarcodeFormat { Ean8 = 64, Ean13 = 128, QrCode = 2048 }

    public class BarcodeReaderOptions
    {
        public BarcodeFormat Formats { get; set; }
        public bool AutoRotate { get; set; }
    }

    public class BarcodeResult
    {
        public BarcodeResult(string value, BarcodeFormat format) { Value = value; Format = format; }

        public string Value { get; }
        public BarcodeFormat Format { get; }
    }

    public class BarcodeDetectionEventArgs : EventArgs
    {
        public BarcodeDetectionEventArgs(BarcodeResult[] results) { Results = results; }

        public BarcodeResult[] Results { get; }
    }
}
