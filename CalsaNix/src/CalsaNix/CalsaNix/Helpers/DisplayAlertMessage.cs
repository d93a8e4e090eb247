/*
 * Plain data holder for an alert: title, message, two button labels and a callback that receives a
 * bool.
 */
using System;

namespace CalsaNix.Helpers
{
  public class DisplayAlertMessage
  {
    public DisplayAlertMessage()
    {
    }

    public string Title { get; set; }
    public string Message { get; set; }
    public string Cancel { get; set; }
    public string Accept { get; set; }
    public Action<bool> OnCompleted { get; set; }
  }
}
