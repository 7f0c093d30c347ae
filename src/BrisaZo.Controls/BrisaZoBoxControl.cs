/*
 * Draws a call box whose background is anchored to the bottom-right corner of the client area,
 * with two or five numbered coloured buttons stacked upward from its bottom edge. Clicking a
 * button selects it, repaints it with a white-background image and a selector marker, and raises
 * SelectedButtonNoChanged. Each paint builds a fresh layout through GetDrawInfo, draws from it and
 * stores it in _lastDrawInfo. Mouse clicks and moves hit-test against that stored layout, so they
 * do nothing until the control has painted once. Property setters only store their value and call
 * Invalidate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrisaZo.Basics;
using BrisaZo.Hardware;

namespace BrisaZo.Controls
{
/// <summary>
/// Box2T draws and accepts clicks on buttons 1 and 2 only, over the 2T background; Box5T draws and
/// hit-tests all five.
/// </summary>
public enum BrisaZoBoxDisplayMode
{
Box2T,
Box5T
}

public partial class BrisaZoBoxControl : UserControl
{
	// 右下のボタン1からボタン5表示エリア下端までの距離
	const int BottomBorderOffset = 60;
	// ボタン表示エリアの高さ
	const int ButtonAreaHeight = 65;
	// ボタンイメージの右端からボタン表示エリアの右端までの距離
	const int ButtonRightOffset = 31;

	/// <summary>
	/// Built once from the control's font family at construction, so a later change to Font does
	/// not resize the button or caption text.
	/// </summary>
	private readonly Font _buttonTextFont;
	private readonly Font _selectorTextFont;

	#region Images

	/// <summary>
	/// The BgWhite variants mark the selected button and the BgBlack variants the others;
	/// GetButtonAreaDrawInfo picks between them.
	/// </summary>
	private readonly Bitmap _background5TImage = Properties.Resources.Box_Background_5T;
	private readonly Bitmap _background2TImage = Properties.Resources.Box_Background_2T;
	private readonly Bitmap _buttonRedBgBlackImage = Properties.Resources.Button_Red_Bg_Black;
	private readonly Bitmap _buttonRedBgWhiteImage = Properties.Resources.Button_Red_Bg_White;
	private readonly Bitmap _buttonGreenBgBlackImage = Properties.Resources.Button_Green_Bg_Black;
	private readonly Bitmap _buttonGreenBgWhiteImage = Properties.Resources.Button_Green_Bg_White;
	private readonly Bitmap _buttonYellowBgBlackImage = Properties.Resources.Button_Yellow_Bg_Black;
	private readonly Bitmap _buttonYellowBgWhiteImage = Properties.Resources.Button_Yellow_Bg_White;
	private readonly Bitmap _buttonBlueBgBlackImage = Properties.Resources.Button_Blue_Bg_Black;
	private readonly Bitmap _buttonBlueBgWhiteImage = Properties.Resources.Button_Blue_Bg_White;
	private readonly Bitmap _buttonWhiteBgBlackImage = Properties.Resources.Button_White_Bg_Black;
	private readonly Bitmap _buttonWhiteBgWhiteImage = Properties.Resources.Button_White_Bg_White;
	private readonly Bitmap _buttonSelectorImage = Properties.Resources.Button_Selector;

	#endregion

	private BrisaZoBoxDisplayMode _displayMode = BrisaZoBoxDisplayMode.Box5T;
	/// <summary>
	/// One-based and not range-checked: a value outside 1–5, or a hidden button number in Box2T,
	/// simply leaves no visible button marked.
	/// </summary>
	private int _selectedButtonNo = 1;
	private ButtonColor _buttonColor1 = ButtonColor.White;
	private ButtonColor _buttonColor2 = ButtonColor.Red;
	private ButtonColor _buttonColor3 = ButtonColor.Blue;
	private ButtonColor _buttonColor4 = ButtonColor.Yellow;
	private ButtonColor _buttonColor5 = ButtonColor.Green;

	/// <summary>
	/// Raised only when SelectedButtonNo actually changes, after Invalidate has been queued, so
	/// handlers already read the new value.
	/// </summary>
	public event EventHandler<EventArgs> SelectedButtonNoChanged;

	public BrisaZoBoxControl()
	{
		InitializeComponent();
		// Double buffering keeps the background, markers and buttons, drawn as separate images,
		// from flickering during repaint.
		DoubleBuffered = true;
		_buttonTextFont = new Font(Font.FontFamily, 12.0f);
		_selectorTextFont = new Font(Font.FontFamily, 8.0f);
	}

	/// <summary>
	/// Switching mode neither resets SelectedButtonNo nor raises the change event, so Box2T can
	/// keep a selection on a hidden button 3–5.
	/// </summary>
	public BrisaZoBoxDisplayMode DisplayMode
	{
		get => _displayMode;
		set
		{
			_displayMode = value;
			Invalidate();
		}
	}

	public int SelectedButtonNo
	{
		get => _selectedButtonNo;
		set
		{
			// Clicking the already selected button therefore repaints nothing and fires no event.
			if (_selectedButtonNo == value) return;
			_selectedButtonNo = value;
			Invalidate();
			SelectedButtonNoChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Every colour setter repaints unconditionally; a value outside the six handled colours makes
	/// the next paint throw in GetButtonAreaDrawInfo.
	/// </summary>
	public ButtonColor ButtonColor1
	{
		get => _buttonColor1;
		set
		{
			_buttonColor1 = value;
			Invalidate();
		}
	}

	public ButtonColor ButtonColor2
	{
		get => _buttonColor2;
		set
		{
			_buttonColor2 = value;
			Invalidate();
		}
	}

	public ButtonColor ButtonColor3
	{
		get => _buttonColor3;
		set
		{
			_buttonColor3 = value;
			Invalidate();
		}
	}

	public ButtonColor ButtonColor4
	{
		get => _buttonColor4;
		set
		{
			_buttonColor4 = value;
			Invalidate();
		}
	}

	public ButtonColor ButtonColor5
	{
		get => _buttonColor5;
		set
		{
			_buttonColor5 = value;
			Invalidate();
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
		e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

		// The layout is recomputed on every paint from the current client size, so resizing the
		// control moves the box with the bottom-right corner.
		var drawInfo = GetDrawInfo(e.Graphics);

		// 背景を表示。
		e.Graphics.DrawImage(drawInfo.BackgroundImage, drawInfo.BackgroundRect);

		// 各ボタンの表示。
		PaintButtonArea(e.Graphics, drawInfo.ButtonArea1);
		// Layouts for buttons 3–5 are always computed, but they are painted only in Box5T.
		PaintButtonArea(e.Graphics, drawInfo.ButtonArea2);

		if (_displayMode == BrisaZoBoxDisplayMode.Box5T)
		{
			PaintButtonArea(e.Graphics, drawInfo.ButtonArea3);
			PaintButtonArea(e.Graphics, drawInfo.ButtonArea4);
			PaintButtonArea(e.Graphics, drawInfo.ButtonArea5);
		}

		// Kept for hit-testing, so clicks always match what was last drawn, not any state changed
		// since.
		_lastDrawInfo = drawInfo;
	}

	/// <summary>
	/// The marker is drawn before the button image, so the button covers it where they overlap; the
	/// marker rectangles are set only together with the marker image, which justifies the
	/// null-forgiving Value reads.
	/// </summary>
	private void PaintButtonArea(Graphics graphics, ButtonAreaDrawInfo drawInfo)
	{
		if (drawInfo.SelectedMarkerImage != null)
		{
			graphics.DrawImage(drawInfo.SelectedMarkerImage, drawInfo.SelectedMarkerRect!.Value);

		    // Near and Far place the caption at the bottom-left of its rectangle, which covers
		    // only the upper half of the marker.
		    using var format = new StringFormat
		    {
		        Alignment = StringAlignment.Near,
		        LineAlignment = StringAlignment.Far,
		    };
		    graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		    graphics.DrawString(Properties.Resources.ConfigureSelectorText, _selectorTextFont, Brushes.Black,
		        drawInfo.SelectedMarkerTextRect!.Value, format);
		}

		graphics.DrawImage(drawInfo.ButtonImage, drawInfo.ButtonImageRect);
		graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
		graphics.DrawString(drawInfo.Text, drawInfo.Font, Brushes.Black, drawInfo.TextRect);
	}

	/// <summary>
	/// One paint's complete layout, shared by OnPaint and the mouse hit-tests.
	/// </summary>
	class DrawInfo
	{
		public Bitmap BackgroundImage { get; set; }
		public Rectangle BackgroundRect { get; set; }

		public ButtonAreaDrawInfo ButtonArea1 { get; set; }
		public ButtonAreaDrawInfo ButtonArea2 { get; set; }
		public ButtonAreaDrawInfo ButtonArea3 { get; set; }
		public ButtonAreaDrawInfo ButtonArea4 { get; set; }
		public ButtonAreaDrawInfo ButtonArea5 { get; set; }
	}

	/// <summary>
	/// ButtonArea is the full-width band used for hit-testing; the image, digit and marker
	/// rectangles lie inside it.
	/// </summary>
	class ButtonAreaDrawInfo
	{
		public Rectangle ButtonArea { get; set; }
		public Bitmap ButtonImage { get; set; }
		public Rectangle ButtonImageRect { get; set; }
		public Font Font { get; set; }
		public string Text { get; set; }
		public Rectangle TextRect { get; set; }

		public Bitmap SelectedMarkerImage { get; set; }
		public Rectangle? SelectedMarkerRect { get; set; }
		public Rectangle? SelectedMarkerTextRect { get; set; }
	}

	private DrawInfo GetDrawInfo(Graphics graphics)
	{
		var drawInfo = new DrawInfo();

		// Anchored bottom-right: with a 391×620 client and a 300×500 image the rectangle starts at
		// (91, 120); a smaller client gives negative coordinates and clips the left and top.
		drawInfo.BackgroundImage = _displayMode == BrisaZoBoxDisplayMode.Box2T ? _background2TImage : _background5TImage;
		drawInfo.BackgroundRect = new Rectangle(
			ClientRectangle.Right - drawInfo.BackgroundImage.Width,
			ClientRectangle.Bottom - drawInfo.BackgroundImage.Height,
			drawInfo.BackgroundImage.Width,
			drawInfo.BackgroundImage.Height);

		drawInfo.ButtonArea1 = GetButtonAreaDrawInfo(graphics, drawInfo.BackgroundRect, 1, _buttonColor1);
		drawInfo.ButtonArea2 = GetButtonAreaDrawInfo(graphics, drawInfo.BackgroundRect, 2, _buttonColor2);
		drawInfo.ButtonArea3 = GetButtonAreaDrawInfo(graphics, drawInfo.BackgroundRect, 3, _buttonColor3);
		drawInfo.ButtonArea4 = GetButtonAreaDrawInfo(graphics, drawInfo.BackgroundRect, 4, _buttonColor4);
		drawInfo.ButtonArea5 = GetButtonAreaDrawInfo(graphics, drawInfo.BackgroundRect, 5, _buttonColor5);

		return drawInfo;
	}

	private ButtonAreaDrawInfo GetButtonAreaDrawInfo(
		Graphics graphics, Rectangle backgroundRect, int buttonNo, ButtonColor buttonColor)
	{
		// ボタンエリアの矩形。
		var drawInfo = new ButtonAreaDrawInfo();
		// Bands stack upward from the background bottom with top = bottom − 60 − 65×n; for bottom
		// 620, button 1 starts at 495, button 2 at 430 and button 5 at 235, so the 65-pixel bands
		// touch without overlapping.
		drawInfo.ButtonArea = new Rectangle(
			backgroundRect.Left, backgroundRect.Bottom - BottomBorderOffset - ButtonAreaHeight * buttonNo,
			backgroundRect.Width, ButtonAreaHeight);

		// ボタンのイメージ。
		if (buttonNo == _selectedButtonNo)
		{
			// The selected button uses its white-background image; an unhandled colour throws here
			// and aborts the paint.
			drawInfo.ButtonImage = buttonColor switch
			{
				ButtonColor.Red => _buttonRedBgWhiteImage,
				ButtonColor.Green => _buttonGreenBgWhiteImage,
				ButtonColor.Yellow => _buttonYellowBgWhiteImage,
				ButtonColor.Blue => _buttonBlueBgWhiteImage,
				ButtonColor.White or ButtonColor.LightsOff => _buttonWhiteBgWhiteImage,
				_ => throw new Exception(_T.NT("unknown button color"))
			};
		}
		else
		{
			drawInfo.ButtonImage = buttonColor switch
			{
				ButtonColor.Red => _buttonRedBgBlackImage,
				ButtonColor.Green => _buttonGreenBgBlackImage,
				ButtonColor.Yellow => _buttonYellowBgBlackImage,
				ButtonColor.Blue => _buttonBlueBgBlackImage,
				ButtonColor.White or ButtonColor.LightsOff => _buttonWhiteBgBlackImage,
				_ => throw new Exception(_T.NT("unknown button color"))
			};
		}
		// Right-aligned 31 pixels inside the band's right edge and vertically centred, with
		// integer division dropping an odd leftover pixel.
		drawInfo.ButtonImageRect = new Rectangle(
			drawInfo.ButtonArea.Right - ButtonRightOffset - drawInfo.ButtonImage.Width,
			drawInfo.ButtonArea.Top + (drawInfo.ButtonArea.Height - drawInfo.ButtonImage.Height) / 2,
			drawInfo.ButtonImage.Width,
			drawInfo.ButtonImage.Height);

		// ボタンの文字列。
		drawInfo.Font = _buttonTextFont;
		drawInfo.Text = buttonNo.ToString();
		// Only the origin is centred from the measured digit size; the rectangle keeps the full
		// image size so the digit never wraps.
		var textSize = graphics.MeasureString(drawInfo.Text, drawInfo.Font);
		drawInfo.TextRect = new Rectangle(
			(int) (drawInfo.ButtonImageRect.Left + (drawInfo.ButtonImageRect.Width - textSize.Width) / 2.0f),
			(int) (drawInfo.ButtonImageRect.Top + (drawInfo.ButtonImageRect.Height - textSize.Height) / 2.0f),
			drawInfo.ButtonImageRect.Width,
			drawInfo.ButtonImageRect.Height);

		// 選択マーカ。
		if (buttonNo == _selectedButtonNo)
		{
			// The marker sits flush with the band's right edge, vertically centred; its caption
			// box starts 20 pixels further right, shares the marker's top and is half its height
			// minus 2.
			drawInfo.SelectedMarkerImage = _buttonSelectorImage;
			drawInfo.SelectedMarkerRect = new Rectangle(
			    drawInfo.ButtonArea.Right - drawInfo.SelectedMarkerImage.Width,
			    drawInfo.ButtonArea.Top + (drawInfo.ButtonArea.Height - drawInfo.SelectedMarkerImage.Height) / 2,
			    drawInfo.SelectedMarkerImage.Width,
			    drawInfo.SelectedMarkerImage.Height);
			drawInfo.SelectedMarkerTextRect = new Rectangle(
			    drawInfo.ButtonArea.Right - drawInfo.SelectedMarkerImage.Width + 20,
			    drawInfo.ButtonArea.Top + (drawInfo.ButtonArea.Height - drawInfo.SelectedMarkerImage.Height) / 2,
			    drawInfo.SelectedMarkerImage.Width,
			    drawInfo.SelectedMarkerImage.Height/2-2);
		}

		return drawInfo;
	}

	/// <summary>
	/// Null until the first paint.
	/// </summary>
	DrawInfo _lastDrawInfo;

	enum HitArea
	{
		Unknown,
		Button1,
		Button2,
		Button3,
		Button4,
		Button5,
	}

	protected override void OnMouseClick(MouseEventArgs e)
	{
		// Before the first paint the click is dropped entirely, including base.OnMouseClick, so no
		// MouseClick event is raised either.
		if (_lastDrawInfo == null) return;

		var hitArea = GetHitArea(_lastDrawInfo, e.X, e.Y);
		// A click outside every active band leaves the selection unchanged.
		if (hitArea == HitArea.Button1) SelectedButtonNo = 1;
		else if (hitArea == HitArea.Button2) SelectedButtonNo = 2;
		else if (hitArea == HitArea.Button3) SelectedButtonNo = 3;
		else if (hitArea == HitArea.Button4) SelectedButtonNo = 4;
		else if (hitArea == HitArea.Button5) SelectedButtonNo = 5;

		base.OnMouseClick(e);
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		if (_lastDrawInfo == null) return;

		var hitArea = GetHitArea(_lastDrawInfo, e.X, e.Y);
		base.OnMouseMove(e);

		if (hitArea == HitArea.Button1 ||
			hitArea == HitArea.Button2 ||
			hitArea == HitArea.Button3 ||
			hitArea == HitArea.Button4 ||
			hitArea == HitArea.Button5)
		{
			// The hand cursor appears only over an active band, matching exactly where a click
			// changes the selection.
			Cursor = Cursors.Hand;
		}
		else
		{
			Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Checked from 1 to 5, but the bands do not overlap, so the order does not matter; buttons 3–5
	/// also require Box5T because their layouts exist in both modes.
	/// </summary>
	private HitArea GetHitArea(DrawInfo drawInfo, int x, int y)
	{
		if (drawInfo.ButtonArea1.ButtonArea.Contains(x, y)) return HitArea.Button1;
		if (drawInfo.ButtonArea2.ButtonArea.Contains(x, y)) return HitArea.Button2;
		if (drawInfo.ButtonArea3.ButtonArea.Contains(x, y) && _displayMode == BrisaZoBoxDisplayMode.Box5T) return HitArea.Button3;
		if (drawInfo.ButtonArea4.ButtonArea.Contains(x, y) && _displayMode == BrisaZoBoxDisplayMode.Box5T) return HitArea.Button4;
		if (drawInfo.ButtonArea5.ButtonArea.Contains(x, y) && _displayMode == BrisaZoBoxDisplayMode.Box5T) return HitArea.Button5;
		return HitArea.Unknown;
	}
}
}
