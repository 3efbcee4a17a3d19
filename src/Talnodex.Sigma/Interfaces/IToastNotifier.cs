/*
 * Contract for platform toast messages, each with a severity type, title, text, display duration
 * and optional context.
 */
using System;
using System.Threading.Tasks;

namespace Talnodex.Sigma.Interfaces
{
    public enum ToastNotificationType
    {
        Info,
        Success,
        Error,
        Warning
    }

    public interface IToastNotifier
    {
        Task<bool> Notify(ToastNotificationType type, string title, string description, TimeSpan duration, object context = null);
    }
}
