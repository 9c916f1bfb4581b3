// Stand-in for Microsoft.Maui.Controls gesture recognizers (Tap, Pan, Pinch) and Command/Command<T>.
// Nothing is touched: Send* methods raise a gesture's events (and run its command) as a user's touch would.
using System.Windows.Input;

namespace Microsoft.Maui.Controls
{
    public enum GestureStatus { Started, Running, Completed, Canceled }

    public class GestureRecognizer : Element, IGestureRecognizer { }

    public class TappedEventArgs : EventArgs
    {
        public TappedEventArgs(object parameter) { Parameter = parameter; }
        public object Parameter { get; }
    }

    public sealed class TapGestureRecognizer : GestureRecognizer
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TapGestureRecognizer));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TapGestureRecognizer));
        public static readonly BindableProperty NumberOfTapsRequiredProperty = BindableProperty.Create(nameof(NumberOfTapsRequired), typeof(int), typeof(TapGestureRecognizer), 1);

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public int NumberOfTapsRequired { get => (int)GetValue(NumberOfTapsRequiredProperty); set => SetValue(NumberOfTapsRequiredProperty, value); }

        public event EventHandler<TappedEventArgs> Tapped;

        /// <summary>A tap on the element this recognizer sits on (the sender handlers get).</summary>
        public void SendTapped(object sender = null)
        {
            // One call counts as a complete gesture, because NumberOfTapsRequired is not checked
            // here. MAUI raises Tapped only after that many taps.
            if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter);
            Tapped?.Invoke(sender ?? Parent, new TappedEventArgs(CommandParameter));
        }
    }

    public class PanUpdatedEventArgs : EventArgs
    {
        public PanUpdatedEventArgs(GestureStatus type, int gestureId, double totalx = 0, double totaly = 0) { StatusType = type; GestureId = gestureId; TotalX = totalx; TotalY = totaly; }
        public GestureStatus StatusType { get; }
        public int GestureId { get; }
        public double TotalX { get; }
        public double TotalY { get; }
    }

    public sealed class PanGestureRecognizer : GestureRecognizer
    {
        public int TouchPoints { get; set; } = 1;
        public event EventHandler<PanUpdatedEventArgs> PanUpdated;
        /// <summary>
        /// TouchPoints is not checked, so every SendPan call reaches the handlers. MAUI recognizes
        /// a pan only with that number of fingers.
        /// </summary>
        public void SendPan(PanUpdatedEventArgs e, object sender = null) => PanUpdated?.Invoke(sender ?? Parent, e);
    }

    public class PinchGestureUpdatedEventArgs : EventArgs
    {
        public PinchGestureUpdatedEventArgs(GestureStatus status, double scale = 1, Graphics.Point origin = default) { Status = status; Scale = scale; ScaleOrigin = origin; }
        public GestureStatus Status { get; }
        public double Scale { get; }
        public Graphics.Point ScaleOrigin { get; }
    }

    public sealed class PinchGestureRecognizer : GestureRecognizer
    {
        public event EventHandler<PinchGestureUpdatedEventArgs> PinchUpdated;
        public void SendPinch(PinchGestureUpdatedEventArgs e, object sender = null) => PinchUpdated?.Invoke(sender ?? Parent, e);
    }

    public class Command : ICommand
    {
        readonly Action<object> execute;
        readonly Func<object, bool> canExecute;

        public Command(Action execute) : this(_ => execute()) { }
        public Command(Action execute, Func<bool> canExecute) : this(_ => execute(), _ => canExecute()) { }
        public Command(Action<object> execute, Func<object, bool> canExecute = null) { this.execute = execute; this.canExecute = canExecute; }

        public event EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter) => canExecute?.Invoke(parameter) ?? true;
        public void Execute(object parameter) => execute(parameter);
        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public sealed class Command<T> : Command
    {
        public Command(Action<T> execute) : base(o => execute(Cast(o))) { }
        public Command(Action<T> execute, Func<T, bool> canExecute) : base(o => execute(Cast(o)), o => canExecute(Cast(o))) { }
        static T Cast(object o) => o == null ? default : (T)ValueConverter.ConvertTo(o, typeof(T));
    }
}
