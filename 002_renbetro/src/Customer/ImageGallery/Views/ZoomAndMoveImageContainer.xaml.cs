/*
 * Zooms the wrapped content with a pinch (1x to 4x) or a double tap (toggling between 1x and 2x),
 * and pans it while zoomed. Pinch and double tap both set a top-left anchor, so offsets are zero
 * or negative translations. The pan recognizer is attached only while the scale is not 1, and
 * _panEventHandlerSet keeps it from being added twice. _x and _y carry each gesture's final
 * translation into the next pan.
 */
using System;

namespace renbetro.Customer.ImageGallery.Views;

public partial class ZoomAndMoveImageContainer : ContentView
{
    double _currentScale = 1;
    /// <summary>
    /// Holds Content.Scale from when a pinch starts, and weights each incremental pinch step in
    /// OnPinchUpdated.
    /// </summary>
    double _startScale = 1;
    double _xOffset = 0;
    double _yOffset = 0;
    bool _panEventHandlerSet;
    double _x, _y;
    /// <summary>
    /// True from pinch start to pinch completion; pan updates are ignored during that time so the
    /// two gestures do not fight over the translation.
    /// </summary>
    bool _isPinching = false;
    PanGestureRecognizer panGesture;

    public ZoomAndMoveImageContainer()
    {
        var mn = $"{this}.ctor";
        try
        {
            var pinchGesture = new PinchGestureRecognizer();
            pinchGesture.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinchGesture);
            panGesture = new PanGestureRecognizer();
            var doubleTapGesture = new TapGestureRecognizer() { NumberOfTapsRequired = 2 };
            doubleTapGesture.Tapped += OnImageDoubleTapped;
            GestureRecognizers.Add(doubleTapGesture);
        }
        catch (Exception ex)
        {
            Track.Exception(mn, ex);
        }
    }

    void OnPanUpdated(object sender, PanUpdatedEventArgs e)
    {
        if (_isPinching)
            return;

        switch (e.StatusType)
        {
            case GestureStatus.Running:
                // Translation is the pan total added to the last stored offset, clamped between 0
                // and minus the extra size the scale adds. Example: Width 400 at scale 2 gives a
                // range of -400 to 0, so _x of -100 plus a TotalX of -350 becomes -400.
                Content.TranslationX = Math.Max(Math.Min(0, _x + e.TotalX), -Math.Abs((Content.Width - (Content.Width * _currentScale))));
                Content.TranslationY = Math.Max(Math.Min(0, _y + e.TotalY), -Math.Abs((Content.Height - (Content.Height * _currentScale))));
                break;

            case GestureStatus.Completed:
                // Store the translation applied during the pan
                _x = Content.TranslationX;
                _y = Content.TranslationY;
                _xOffset = Content.TranslationX;
                _yOffset = Content.TranslationY;
                break;
        }
    }

    void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
    {
        if (e.Status == GestureStatus.Started)
        {
            _isPinching = true;
            // Store the current scale
            _startScale = Content.Scale;
            Content.AnchorX = 0;
            Content.AnchorY = 0;
        }

        if (e.Status == GestureStatus.Running)
        {
            _isPinching = true;
            // Calculate the scale factor to be applied.
            _currentScale += (e.Scale - 1) * _startScale;
            // e.Scale is the change since the previous update, so 1.1 from a start scale of 1 adds
            // 0.1; the result never drops below 1.
            _currentScale = Math.Max(1, _currentScale);

            // The first argument is never negative once the scale is at least 1, so the clamp
            // returns its upper bound 0 and the content stays pinned at the top-left while
            // pinching.
            Content.TranslationX = double.Clamp(Content.Height * (_currentScale - 1) / 2, -Content.Width * (_currentScale - 1), 0);
            Content.TranslationY = double.Clamp(Content.Height * (_currentScale - 1) / 2, -Content.Height * (_currentScale - 1), 0);

            // Avoid scaling above 4
            if (_currentScale > 4)
                _currentScale = 4;

            // Apply scale factor
            Content.Scale = _currentScale;
        }

        if (e.Status == GestureStatus.Completed)
        {
            _isPinching = false;

            // Store the translation delta's of the wrapped image
            _xOffset = Content.TranslationX;
            _yOffset = Content.TranslationY;
            _x = Content.TranslationX;
            _y = Content.TranslationY;

            if (_currentScale != 1 && _panEventHandlerSet == false)
            {
                panGesture.PanUpdated += OnPanUpdated;
                GestureRecognizers.Add(panGesture);
                _panEventHandlerSet = true;
            }
            else if (_currentScale == 1 && _panEventHandlerSet == true)
            {
                panGesture.PanUpdated -= OnPanUpdated;
                GestureRecognizers.Remove(panGesture);
                _panEventHandlerSet = false;
            }
        }
    }

    public void OnImageDoubleTapped(object sender, EventArgs e)
    {
        var mn = $"{this}.OnImageDoubleTapped";
        try
        {
            Content.AnchorX = 0;
            Content.AnchorY = 0;
            if (Content.Scale > 1.5)
            {
                this._currentScale = 1;
                Content.TranslateTo(0, 0, 250);
                _xOffset = 0;
                _yOffset = 0;
                _x = 0;
                _y = 0;
            }
            else
            {
                this._currentScale = 2;
                // With a top-left anchor at scale 2 the content is twice as wide, so shifting by
                // half the width and height shows its middle; a Width of 400 gives -200, which
                // shows 200 to 600 of 800.
                Content.TranslateTo(-Content.Width / 2, -Content.Height / 2, 250);

                _xOffset = -Content.Width / 2;
                _yOffset = -Content.Height / 2;
                _x = -Content.Width / 2;
                _y = -Content.Height / 2;
            }
            // TranslateTo and ScaleTo are not awaited, so both 250 ms animations run together
            // while the method continues.
            Content.ScaleTo(this._currentScale, 250);


            if (_currentScale != 1 && _panEventHandlerSet == false)
            {
                panGesture.PanUpdated += OnPanUpdated;
                GestureRecognizers.Add(panGesture);
                _panEventHandlerSet = true;
            }
            else if (_currentScale == 1 && _panEventHandlerSet == true)
            {
                panGesture.PanUpdated -= OnPanUpdated;
                GestureRecognizers.Remove(panGesture);
                _panEventHandlerSet = false;
            }
        }
        catch (Exception ex)
        {
            Track.Exception(mn, ex);
        }
    }
}
