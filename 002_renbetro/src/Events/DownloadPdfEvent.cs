/*
 * Carries a PDF as a byte array together with the file name to use for it.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class DownloadPdfEvent : IMessage
{

	public DownloadPdfEvent(byte[] pdfAsByte, string fileName, bool main)
    {
        PdfAsByte = pdfAsByte;
        FileName = fileName;
        IsOnMainThread = main;
    }

    /// <summary>
    /// The array reference is stored as it was passed, and the public setter lets any holder
    /// replace it.
    /// </summary>
    public byte[] PdfAsByte { get; set; }
	public string FileName { get; set; }
	public bool IsOnMainThread { get; set; }
}
