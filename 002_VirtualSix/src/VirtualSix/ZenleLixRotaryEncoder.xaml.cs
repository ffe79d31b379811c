using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using VCommon;
#region SiRotaryEncoder
namespace VirtualSix {
	/// <summary>
	/// Interaction logic for ZenleLixRotaryEncoder.xaml
	/// 
	/// An emulation of a versatile rotary encoder. Like many other modern consoles, a number of encoders
	/// behave subtly different from one another. As such, the display (ranging lights), the status
	/// label and centre led position (red or off) can be altered.
	/// </summary>
	public sealed partial class ZenleLixRotaryEncoder : UserControl {
		#region Member data

		/// <summary>
		/// The number of ranging leds on the encoder display.
		/// </summary>
		public const short LightCount = 15;

		/// <summary>
		/// A value to decide how much the knob type encoder reacts to horizontal mouse movement
		/// </summary>
		int knobSpeed = 1;

		/// <summary>
		/// An array of the encoder display LEDs
		/// </summary>
		objLight[] lightArray = new objLight[LightCount];

		bool centreRed, odbRed, onFlag, preFlag;
		System.Windows.Point currentPoint;
		int lastMovedX, lastMovedXRot;
		SolidColorBrush lightGreen, lightOff, lightOrange, lightRed;
		System.Windows.Point mouseCurrent;
		bool mouseDown;
		System.Windows.Point mouseStart;
		int movedX;
		System.Windows.Point startPoint;

		IStratComms IStratComms {
			get { return VirtualSiInterface.IStratComms; }
		}
		#endregion

		#region ctr
		public ZenleLixRotaryEncoder()
			: base() {
			InitializeComponent();

			lightOff = (SolidColorBrush)this.TryFindResource("lit_OFF");
			lightRed = (SolidColorBrush)this.TryFindResource("lit_RED");
			lightGreen = (SolidColorBrush)this.TryFindResource("lit_GREEN");
			lightOrange = (SolidColorBrush)this.TryFindResource("lit_ORANGE");

			lightArray[0] = L1; lightArray[1] = L2; lightArray[2] = L3; lightArray[3] = L4; lightArray[4] = L5;
			lightArray[5] = L6; lightArray[6] = L7; lightArray[7] = L8; lightArray[8] = L9; lightArray[9] = L10;
			lightArray[10] = L11; lightArray[11] = L12; lightArray[12] = L13; lightArray[13] = L14; lightArray[14] = L15;

			this.Loaded += new RoutedEventHandler(ZenleLixRotaryEncoder_Loaded);
		}
		#endregion

		#region properties
		/// <summary>
		/// Red colouration of the centre ranging LED
		/// </summary>
		public bool CentreRed {
			get { return centreRed; }
			set {
				if (centreRed != value) {
					centreRed = value;
					lightCENTRE.Fill = centreRed ? lightRed : lightOff;
				}
			}
		}

		/// <summary>
		/// Green colouration of the encoder ON label
		/// </summary>
		public bool EncoderOn {
			get { return onFlag; }
			set {
				if (onFlag != value) {
					onFlag = value;
					lightON.Foreground = onFlag ? lightGreen : lightOff;
				}
			}
		}

		/// <summary>
		/// Pre state of the encoder
		/// </summary>
		public bool EncoderPre {
			get { return preFlag; }
			set {
				if (preFlag != value) {
					preFlag = value;
				}
			}
		}

		/// <summary>
		/// Red state of the outside ranging LEDs
		/// </summary>
		public bool OdbRed {
			get { return odbRed; }
			set {
				if (odbRed != value) {
					odbRed = value;
				}
			}
		}
		#endregion

		#region Member methods
		/// <summary>
		/// Turns an individual ranging LED ON or OFF
		/// </summary>
		/// <param name="segment"></param>
		/// <param name="state"></param>
		public void SetEncoderSegment(short segment, bool state) {
			if (segment >= 0 && segment < LightCount) {
				LightLED(lightArray[segment], state);
			}
		}
		#endregion

		#region Event handlers

		/// <summary>
		/// Initial set up of the event handlers.
		/// 
		/// If the encoder has a tag, its light and data handlers are connected to IStratComms
		/// so that the lights are updated accordingly.
		/// </summary>
		void ZenleLixRotaryEncoder_Loaded(object sender, RoutedEventArgs e) {
			if (DesignerProperties.GetIsInDesignMode(this) == true)
				return;

			this.Loaded -= new RoutedEventHandler(ZenleLixRotaryEncoder_Loaded);
			if (this.Tag != null) {
				IStratComms.connBytePairObjToFunc(this.Tag.ToString(), SetEncoderLights);
				IStratComms.connLongObjToFunc(this.Tag.ToString(), SetEncoderData);
			}
		}

		/// <summary>
		/// Enable mouse capturing for mouse movement & drag handling
		/// </summary>
		void EncoderMouseDown(object sender, MouseButtonEventArgs e) {
			if (e.LeftButton == MouseButtonState.Pressed) {
				this.CaptureMouse();
				mouseDown = true;
				startPoint = new System.Windows.Point(e.GetPosition(this).X, e.GetPosition(this).Y);
			}
		}

		/// <summary>
		/// Handles mouse moving whilst the mouse is down; when vertical movement occurs the encoder
		/// value is sent through stratcomms to let the attached console know...
		/// </summary>
		void EncoderMouseMove(object sender, MouseEventArgs e) {
			if (mouseDown) {
				currentPoint = new Point(e.GetPosition(this).X, e.GetPosition(this).Y);
				int delta = (int)(startPoint.Y - currentPoint.Y) / 2;
				if (delta != 0) { 
					// don't send if we havent moved
					if (this.Tag != null) {
						// don't send if control is not bound to anything
						IStratComms.SendEncoderValueHCA(this, new EncoderMessageEventArgs((String)(this.Tag.ToString()), delta));
					}
					startPoint.Y = currentPoint.Y;
				}
			}
		}

		void EncoderMouseUp(object sender, MouseButtonEventArgs e) {
			this.ReleaseMouseCapture();
			mouseDown = false;
		}
		
		/// <summary>
		/// Internal call to set a ranging light
		/// </summary>
		void LightLED(objLight light, bool state) {
			/// turn the indicator ON or OFF based on the state
			if (state) {
				if (light.Fill != lightOrange) light.Fill = lightOrange;
			} else {
				if (light.Fill != lightOff) light.Fill = lightOff;
			}
		}

		void Rotary_knob_MouseDown(object sender, MouseButtonEventArgs e) {
			/// glow for visual feedback
			this.SetResourceReference(Canvas.EffectProperty, "glo_WHITE");
			mouseStart = new Point(e.GetPosition(this).X, e.GetPosition(this).Y);
			lastMovedX = lastMovedXRot;
		}

		void Rotary_sensor_MouseMove(object sender, MouseEventArgs e) {
			mouseCurrent = new Point(e.GetPosition(this).X, e.GetPosition(this).Y);
			movedX = (int)(lastMovedX + ((mouseCurrent.X - mouseStart.X) * knobSpeed));
		}

		void Rotary_sensor_MouseUp(object sender, MouseButtonEventArgs e) {
			/// unglow for visual feedback
			this.SetResourceReference(Canvas.EffectProperty, "glo_OFF");
			lastMovedXRot = movedX;
		}

		void SetEncoderData(object sender, LongEventArgs e) {
			int mask = 1;
			for (short i = 0; i < LightCount; i++) {
				this.SetEncoderSegment(i, (((e.data & mask) == 0) ? false : true));
				mask <<= 1;
			}
		}

		/// <summary>
		/// An LED command received event handler, interprets an incoming command message
		/// as a colour & value message and sets the respective encoder properties accordingly.
		/// Use another method (SetEncoderSegment) to set the inner ranging lights
		/// </summary>
		void SetEncoderLights(object sender, BytePairEventArgs e) {
			bool mask;

			mask = ((byte)e.data != 0) ? true : false;
			switch (e.type) {
				case 0: OdbRed = mask; break;  //external LED colour red/green state
				case 1: CentreRed = mask; break;  //centre LED red/off
				case 2: EncoderPre = mask; break;  //encoder Pre orange state
				case 3: EncoderOn = mask; break;  //encoder On led colour green/off state
			}
		}

		void EncoderKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
			if (this.Tag != null) {
				System.Windows.Input.Key key;

				int delta = 0;

				key = e.Key;
				if (key == System.Windows.Input.Key.Up) delta = 4;
				else if (key == System.Windows.Input.Key.Down) delta = -4;

				if (delta != 0) {
					IStratComms.SendEncoderValueHCA(this, new EncoderMessageEventArgs((String)(this.Tag.ToString()), delta));
				}
			}
		}
		#endregion

		
	}
}
#endregion
