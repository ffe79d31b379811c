/*
 * Emulates one channel's OLED strip as a WPF user control. Once loaded, it registers with
 * VirtualSiInterface.IStratComms under the id held in its Tag, and decodes incoming byte and
 * string messages into dependency property values. Each property's change callback then recolours,
 * shows or hides named XAML elements, with black meaning off and yellow or orange meaning on.
 * OledRole chooses which groups and text lines appear for an input, output or Lexicon strip.
 * IsInputOLED chooses whether status callbacks paint the input icon set or the output icon set, so
 * it has to be set before status values arrive. Edits to the name line are sent back out as a
 * channel name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Threading;
using VCommon;
using VCommon.HAL;
namespace VirtualSix
{
	/// <summary>
	/// Interaction logic for OLED.xaml
	/// </summary>
	public sealed partial class OLED : System.Windows.Controls.UserControl {
		
		/// <summary>
		/// Each bool flag in this block defaults to false and has a callback that repaints one icon
		/// or group. WPF runs a PropertyChangedCallback only when the stored value actually
		/// changes, so assigning false to a flag still at its default repaints nothing. This flag
		/// is read and written through SendToBus, not through a property named BUS.
		/// </summary>
		public static readonly System.Windows.DependencyProperty BUSProperty = System.Windows.DependencyProperty.Register("BUS", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnBUSChanged)));
		/// <summary>
		/// Drives Icon_CMP on an input strip or Icon_oCOMP on an output strip. The choice is made
		/// from IsInputOLED at the moment the value changes, not when the strip is later redrawn.
		/// </summary>
		public static readonly System.Windows.DependencyProperty CompProperty = System.Windows.DependencyProperty.Register("Comp", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnCompChanged)));
		/// <summary>
		/// Uses the same input/output split as Comp, painting Icon_DLY or Icon_oDELAY.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DelayProperty = System.Windows.DependencyProperty.Register("Delay", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnDelayChanged)));
		/// <summary>
		/// DisplayLine10 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DisplayLine10Property = System.Windows.DependencyProperty.Register("DisplayLine10", typeof(string), typeof(OLED), new System.Windows.FrameworkPropertyMetadata("", new System.Windows.PropertyChangedCallback(OnDisplayLine10Changed)));
		/// <summary>
		/// DisplayLine11 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DisplayLine11Property = System.Windows.DependencyProperty.Register("DisplayLine11", typeof(string), typeof(OLED), new System.Windows.FrameworkPropertyMetadata("", new System.Windows.PropertyChangedCallback(OnDisplayLine11Changed)));
		/// <summary>
		/// DisplayLine12 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DisplayLine12Property = System.Windows.DependencyProperty.Register("DisplayLine12", typeof(string), typeof(OLED), new System.Windows.FrameworkPropertyMetadata("", new System.Windows.PropertyChangedCallback(OnDisplayLine12Changed)));
		/// <summary>
		/// DisplayLine1 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DisplayLine1Property = System.Windows.DependencyProperty.Register("DisplayLine1", typeof(string), typeof(OLED), new System.Windows.FrameworkPropertyMetadata("", new System.Windows.PropertyChangedCallback(OnDisplayLine1Changed)));
		/// <summary>
		/// DisplayLine2 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DisplayLine2Property = System.Windows.DependencyProperty.Register("DisplayLine2", typeof(string), typeof(OLED), new System.Windows.FrameworkPropertyMetadata("", new System.Windows.PropertyChangedCallback(OnDisplayLine2Changed)));
		/// <summary>
		/// DisplayLine3 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DisplayLine3Property = System.Windows.DependencyProperty.Register("DisplayLine3", typeof(string), typeof(OLED), new System.Windows.FrameworkPropertyMetadata("", new System.Windows.PropertyChangedCallback(OnDisplayLine3Changed)));
		/// <summary>
		/// DisplayLine4 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DisplayLine4Property = System.Windows.DependencyProperty.Register("DisplayLine4", typeof(string), typeof(OLED), new System.Windows.FrameworkPropertyMetadata("", new System.Windows.PropertyChangedCallback(OnDisplayLine4Changed)));
		/// <summary>
		/// DisplayLine5 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DisplayLine5Property = System.Windows.DependencyProperty.Register("DisplayLine5", typeof(string), typeof(OLED), new System.Windows.FrameworkPropertyMetadata("", new System.Windows.PropertyChangedCallback(OnDisplayLine5Changed)));
		/// <summary>
		/// DisplayLine6 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DisplayLine6Property = System.Windows.DependencyProperty.Register("DisplayLine6", typeof(string), typeof(OLED), new System.Windows.FrameworkPropertyMetadata("", new System.Windows.PropertyChangedCallback(OnDisplayLine6Changed)));
		/// <summary>
		/// DisplayLine7 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DisplayLine7Property = System.Windows.DependencyProperty.Register("DisplayLine7", typeof(string), typeof(OLED), new System.Windows.FrameworkPropertyMetadata("", new System.Windows.PropertyChangedCallback(OnDisplayLine7Changed)));
		/// <summary>
		/// DisplayLine8 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DisplayLine8Property = System.Windows.DependencyProperty.Register("DisplayLine8", typeof(string), typeof(OLED), new System.Windows.FrameworkPropertyMetadata("", new System.Windows.PropertyChangedCallback(OnDisplayLine8Changed)));
		/// <summary>
		/// DisplayLine9 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DisplayLine9Property = System.Windows.DependencyProperty.Register("DisplayLine9", typeof(string), typeof(OLED), new System.Windows.FrameworkPropertyMetadata("", new System.Windows.PropertyChangedCallback(OnDisplayLine9Changed)));
		/// <summary>
		/// EQ property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty EQProperty = System.Windows.DependencyProperty.Register("EQ", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnEQChanged)));
		/// <summary>
		/// Filters property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty FiltersProperty = System.Windows.DependencyProperty.Register("Filters", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnFiltersChanged)));
		/// <summary>
		/// Gate property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty GateProperty = System.Windows.DependencyProperty.Register("Gate", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnGateChanged)));
		/// <summary>
		/// INS property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty INSProperty = System.Windows.DependencyProperty.Register("INS", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnINSChanged)));
		/// <summary>
		/// Chooses between the two icon sets. Every split callback and every MixIcon helper reads
		/// it at the moment it runs. When it flips, nothing repaints the set that becomes visible,
		/// so that set keeps whatever colours it last had. For that reason it should be set before
		/// any status, VCA or routing value is received.
		/// </summary>
		public static readonly System.Windows.DependencyProperty IsInputOLEDProperty = System.Windows.DependencyProperty.Register("IsInputOLED", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnIsInputOLEDChanged)));
		/// <summary>
		/// Exposed as SendToLCR. Together with LR_ and __C it feeds DisplayRoutingIcon, which shows
		/// at most one of the four mix icons.
		/// </summary>
		public static readonly System.Windows.DependencyProperty LCRProperty = System.Windows.DependencyProperty.Register("LCR", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnLCRChanged)));
		/// <summary>
		/// Exposed as SendToLR_. The trailing underscore is part of the registered property name.
		/// </summary>
		public static readonly System.Windows.DependencyProperty LR_Property = System.Windows.DependencyProperty.Register("LR_", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnLR_Changed)));
		/// <summary>
		/// Mic48V property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty Mic48VProperty = System.Windows.DependencyProperty.Register("Mic48V", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnMic48VChanged)));
		/// <summary>
		/// Painted orange rather than yellow when on, like Mic48V. Splits between Icon_PHZ on an
		/// input strip and Icon_oPHASE on an output strip.
		/// </summary>
		public static readonly System.Windows.DependencyProperty PhaseProperty = System.Windows.DependencyProperty.Register("Phase", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnPhaseChanged)));
		/// <summary>
		/// Toggles the g_Level group as a whole. OledRole sets it true only for OUTPUT and the mono
		/// and stereo input roles.
		/// </summary>
		public static readonly System.Windows.DependencyProperty ShowCompMeterProperty = System.Windows.DependencyProperty.Register("ShowCompMeter", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnShowCompMeterChanged)));
		/// <summary>
		/// Shows or hides the gate status text and the three gate boxes together. OnGateChanged
		/// sets their colours independently of this flag.
		/// </summary>
		public static readonly System.Windows.DependencyProperty ShowGateStatusProperty = System.Windows.DependencyProperty.Register("ShowGateStatus", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnShowGateStatusChanged)));
		/// <summary>
		/// Effective only when IsInputOLED is also true. Both must hold for g_Icons to be shown by
		/// this flag's callback.
		/// </summary>
		public static readonly System.Windows.DependencyProperty ShowInputIconsProperty = System.Windows.DependencyProperty.Register("ShowInputIcons", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnShowInputIconsChanged)));
		/// <summary>
		/// Shows or hides the mono level meter, both stereo meters and the twelve level legends
		/// together.
		/// </summary>
		public static readonly System.Windows.DependencyProperty ShowLevelMeterProperty = System.Windows.DependencyProperty.Register("ShowLevelMeter", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnShowLevelMeterChanged)));
		/// <summary>
		/// Shows or hides all twelve VCA icons together. Each icon's fill still comes from its own
		/// VcaN flag.
		/// </summary>
		public static readonly System.Windows.DependencyProperty ShowVcasProperty = System.Windows.DependencyProperty.Register("ShowVcas", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnShowVcasChanged)));
		/// <summary>
		/// Vca10 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty Vca10Property = System.Windows.DependencyProperty.Register("Vca10", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnVca10Changed)));
		/// <summary>
		/// Vca11 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty Vca11Property = System.Windows.DependencyProperty.Register("Vca11", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnVca11Changed)));
		/// <summary>
		/// Vca12 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty Vca12Property = System.Windows.DependencyProperty.Register("Vca12", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnVca12Changed)));
		/// <summary>
		/// Vca1 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty Vca1Property = System.Windows.DependencyProperty.Register("Vca1", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnVca1Changed)));
		/// <summary>
		/// Vca2 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty Vca2Property = System.Windows.DependencyProperty.Register("Vca2", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnVca2Changed)));
		/// <summary>
		/// Vca3 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty Vca3Property = System.Windows.DependencyProperty.Register("Vca3", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnVca3Changed)));
		/// <summary>
		/// Vca4 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty Vca4Property = System.Windows.DependencyProperty.Register("Vca4", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnVca4Changed)));
		/// <summary>
		/// Vca5 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty Vca5Property = System.Windows.DependencyProperty.Register("Vca5", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnVca5Changed)));
		/// <summary>
		/// Vca6 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty Vca6Property = System.Windows.DependencyProperty.Register("Vca6", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnVca6Changed)));
		/// <summary>
		/// Vca7 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty Vca7Property = System.Windows.DependencyProperty.Register("Vca7", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnVca7Changed)));
		/// <summary>
		/// Vca8 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty Vca8Property = System.Windows.DependencyProperty.Register("Vca8", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnVca8Changed)));
		/// <summary>
		/// Vca9 property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty Vca9Property = System.Windows.DependencyProperty.Register("Vca9", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(OnVca9Changed)));
		/// <summary>
		/// Exposed as SendTo__C. Like LCR and LR_, its callback does not paint one icon directly;
		/// it recomputes all four routing icons.
		/// </summary>
		public static readonly System.Windows.DependencyProperty __CProperty = System.Windows.DependencyProperty.Register("__C", typeof(bool), typeof(OLED), new System.Windows.FrameworkPropertyMetadata(false, new System.Windows.PropertyChangedCallback(On__CChanged)));

		/// <summary>
		/// Brushes shared by every callback. They are created in the constructor before any
		/// callback can run. Black is the off colour for text icons, VCA fills and gate fills.
		/// </summary>
		private System.Windows.Media.SolidColorBrush m_brBlack;
		/// <summary>
		/// The "on" colour for 48V, phase and the gate status elements, built from RGB 240, 116, 9.
		/// </summary>
		private System.Windows.Media.SolidColorBrush m_brOrange;

		/// <summary>
		/// The "on" colour for processing, routing, send and VCA indicators.
		/// </summary>
		private System.Windows.Media.SolidColorBrush m_brYellow;

		/// <summary>
		/// Creates the brushes, wires the name-line events, paints every input and output icon
		/// black, and forces the meter, gate and VCA elements Visible. No role layout is applied
		/// here, so the control shows this constructor state until OledRole is first assigned.
		/// Comms registration happens later, in OLED_Loaded, which reads Tag.
		/// </summary>
		public OLED() {
			InitializeComponent();
			// The brushes must exist before the icon assignments below and before any dependency
			// property callback, since every callback dereferences them.
			this.m_brBlack = new SolidColorBrush(Colors.Black);
			this.m_brYellow = new SolidColorBrush(Colors.Yellow);
			this.m_brOrange = new SolidColorBrush(Color.FromRgb(240, 116, 9));
			// display12 is the only line the user can edit. Its text-changed event sends the new
			// channel name out, and its focus events report the active edit box to FormMain.
			this.display12.evTextValueChanged += new System.EventHandler<TextValueChangedEventArgs>(this.display12_evTextChanged);
			this.display12.evTabPressed += new System.EventHandler<EventArgs>(this.display12_evTabPressed);
			this.display12.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(this.display12_GotKeyboardFocus);
			this.display12.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(this.display12_LostKeyboardFocus);
			// Input-strip icons start black, matching the false default of every flag that paints
			// them.
			this.Icon_48V.Foreground = this.m_brBlack;
			this.Icon_PHZ.Foreground = this.m_brBlack;
			this.Icon_DLY.Foreground = this.m_brBlack;
			this.Icon_FLT.Foreground = this.m_brBlack;
			this.Icon_GTE.Foreground = this.m_brBlack;
			this.Icon_CMP.Foreground = this.m_brBlack;
			this.Icon_EQ.Foreground = this.m_brBlack;
			this.Icon_BUS.Foreground = this.m_brBlack;
			this.Icon_INS.Foreground = this.m_brBlack;
			this.Icon_LR_.Foreground = this.m_brBlack;
			this.Icon___C.Foreground = this.m_brBlack;
			this.Icon_LRC.Foreground = this.m_brBlack;
			this.Icon_LCR.Foreground = this.m_brBlack;
			
			// Output-strip icons start black as well. The same callbacks paint them instead of the
			// input set whenever IsInputOLED is false.
			this.Icon_oPHASE.Foreground = this.m_brBlack;
			this.Icon_o__C.Foreground = this.m_brBlack;
			this.Icon_oCOMP.Foreground = this.m_brBlack;
			this.Icon_oDELAY.Foreground = this.m_brBlack;
			this.Icon_oEQ.Foreground = this.m_brBlack;
			this.Icon_oINSERT.Foreground = this.m_brBlack;
			this.Icon_oLCR.Foreground = this.m_brBlack;
			this.Icon_oLR_.Foreground = this.m_brBlack;
			this.Icon_oLRC.Foreground = this.m_brBlack;
			this.Icon_oMIX.Foreground = this.m_brBlack;
			this.Icon_oPHASE.Foreground = this.m_brBlack;
			
			// Because the Show* properties default to false, and assigning false again raises no
			// callback, these elements stay Visible even under roles that set the matching Show*
			// flag to false. They are hidden only after that flag has first been set true and then
			// back to false.
			Visibility vis = Visibility.Visible;
			this.levelMeter1.Visibility = vis;
			this.levelMeterStL.Visibility = vis;
			this.levelMeterStR.Visibility = vis;
			this.textLevel1.Visibility = vis;
			this.textLevel2.Visibility = vis;
			this.textLevel3.Visibility = vis;
			this.textLevel4.Visibility = vis;
			this.textLevel5.Visibility = vis;
			this.textLevel6.Visibility = vis;
			this.textLevel7.Visibility = vis;
			this.textLevel8.Visibility = vis;
			this.textLevel9.Visibility = vis;
			this.textLevel10.Visibility = vis;
			this.textLevel11.Visibility = vis;
			this.textLevel12.Visibility = vis;
			this.compMeter.Visibility = vis;
			this.textComp1.Visibility = vis;
			this.textComp2.Visibility = vis;
			this.textComp3.Visibility = vis;
			this.textComp4.Visibility = vis;
			this.textComp5.Visibility = vis;
			this.textComp6.Visibility = vis;
			this.textComp7.Visibility = vis;
			this.textComp8.Visibility = vis;
			this.textComp9.Visibility = vis;
			this.gateStatusText.Visibility = vis;
			this.gateBox1.Visibility = vis;
			this.gateBox2.Visibility = vis;
			this.gateBox3.Visibility = vis;
			this.Icon_Vca1.Visibility = vis;
			this.Icon_Vca2.Visibility = vis;
			this.Icon_Vca3.Visibility = vis;
			this.Icon_Vca4.Visibility = vis;
			this.Icon_Vca5.Visibility = vis;
			this.Icon_Vca6.Visibility = vis;
			this.Icon_Vca7.Visibility = vis;
			this.Icon_Vca8.Visibility = vis;
			this.Icon_Vca9.Visibility = vis;
			this.Icon_Vca10.Visibility = vis;
			this.Icon_Vca11.Visibility = vis;
			this.Icon_Vca12.Visibility = vis;

			// Subscribed last so that the handler can unhook itself on its first run.
			this.Loaded += new System.Windows.RoutedEventHandler(OLED_Loaded);
		
		}
		
		/// <summary>
		/// Connects this instance to the comms layer using Tag as its object id, so Tag must be a
		/// non-empty string by the time the control loads. A missing, non-string or empty Tag, or
		/// running inside the designer, leaves the control unregistered. In that case it never
		/// receives data and keeps its constructor appearance.
		/// </summary>
		void OLED_Loaded( object sender, RoutedEventArgs e )
		{
			// Removing the handler first means a second Loaded event, for example after the
			// control is removed and re-added to the tree, does not register the comms handlers
			// again. The new delegate targets the same instance and method, so it matches the one
			// added in the constructor.
			this.Loaded -= new System.Windows.RoutedEventHandler(OLED_Loaded);

			// if no tag is set, don't do anything.
			if (this.Tag == null || !(this.Tag is string))
				return;

			// An empty string is treated the same as no Tag.
			string idstring = ((string)(this.Tag));
			if (idstring == null || idstring == "")
				return;

			// if we are not in design mode, use the tag as an object id for comms function binding.
			if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
				return;

			// register for events on this OLED.
			VirtualSiInterface.IStratComms.connByteIndexObjToFunc(idstring, new System.EventHandler<ByteIndexEventArgs>(ProcessByteExData));
			// Two handlers are bound under the same id. Byte-indexed messages carry status, VCA,
			// role and Lexicon id values; string-indexed messages carry the display lines.
			VirtualSiInterface.IStratComms.connStrObjToFunc(idstring, new System.EventHandler<StringIndexEventArgs>(ProcessStringData));
		}

		/// <summary>
		/// Bay and Slot are plain properties set by the owner and never validated here. They are
		/// read only when the name line is edited, to address the outgoing channel name.
		/// </summary>
		public EBay Bay { get; set; }

		/// <summary>
		/// Each bool wrapper compares before calling SetValue, so assigning the current value does
		/// nothing. The change callback, not the setter, updates the visuals. Values set through a
		/// binding or by calling SetValue directly therefore repaint in exactly the same way.
		/// </summary>
		public bool Comp
		{
			get
			{
				return ((bool)(this.GetValue(CompProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(CompProperty)))))
				{
					this.SetValue(CompProperty, value);
				}
			}
		}
		
		public bool Delay
		{
			get
			{
				return ((bool)(this.GetValue(DelayProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(DelayProperty)))))
				{
					this.SetValue(DelayProperty, value);
				}
			}
		}
		
		/// <summary>
		/// The string wrappers set without comparing. WPF still runs the change callback only when
		/// the text differs; the callback copies the text into the matching displayN control.
		/// </summary>
		public string DisplayLine1
		{
			get
			{
				return ((string)(this.GetValue(DisplayLine1Property)));
			}
			set
			{
				this.SetValue(DisplayLine1Property, value);
			}
		}
		
		public string DisplayLine10
		{
			get
			{
				return ((string)(this.GetValue(DisplayLine10Property)));
			}
			set
			{
				this.SetValue(DisplayLine10Property, value);
			}
		}
		
		public string DisplayLine11
		{
			get
			{
				return ((string)(this.GetValue(DisplayLine11Property)));
			}
			set
			{
				this.SetValue(DisplayLine11Property, value);
			}
		}
		
		public string DisplayLine12
		{
			get
			{
				return ((string)(this.GetValue(DisplayLine12Property)));
			}
			set
			{
				this.SetValue(DisplayLine12Property, value);
			}
		}
		
		public string DisplayLine2
		{
			get
			{
				return ((string)(this.GetValue(DisplayLine2Property)));
			}
			set
			{
				this.SetValue(DisplayLine2Property, value);
			}
		}
		
		public string DisplayLine3
		{
			get
			{
				return ((string)(this.GetValue(DisplayLine3Property)));
			}
			set
			{
				this.SetValue(DisplayLine3Property, value);
			}
		}
		
		public string DisplayLine4
		{
			get
			{
				return ((string)(this.GetValue(DisplayLine4Property)));
			}
			set
			{
				this.SetValue(DisplayLine4Property, value);
			}
		}
		
		public string DisplayLine5
		{
			get
			{
				return ((string)(this.GetValue(DisplayLine5Property)));
			}
			set
			{
				this.SetValue(DisplayLine5Property, value);
			}
		}
		
		public string DisplayLine6
		{
			get
			{
				return ((string)(this.GetValue(DisplayLine6Property)));
			}
			set
			{
				this.SetValue(DisplayLine6Property, value);
			}
		}
		
		public string DisplayLine7
		{
			get
			{
				return ((string)(this.GetValue(DisplayLine7Property)));
			}
			set
			{
				this.SetValue(DisplayLine7Property, value);
			}
		}
		
		public string DisplayLine8
		{
			get
			{
				return ((string)(this.GetValue(DisplayLine8Property)));
			}
			set
			{
				this.SetValue(DisplayLine8Property, value);
			}
		}
		
		public string DisplayLine9
		{
			get
			{
				return ((string)(this.GetValue(DisplayLine9Property)));
			}
			set
			{
				this.SetValue(DisplayLine9Property, value);
			}
		}
		
		public bool EQ
		{
			get
			{
				return ((bool)(this.GetValue(EQProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(EQProperty)))))
				{
					this.SetValue(EQProperty, value);
				}
			}
		}
		
		public bool Filters
		{
			get
			{
				return ((bool)(this.GetValue(FiltersProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(FiltersProperty)))))
				{
					this.SetValue(FiltersProperty, value);
				}
			}
		}
		
		public bool Gate
		{
			get
			{
				return ((bool)(this.GetValue(GateProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(GateProperty)))))
				{
					this.SetValue(GateProperty, value);
				}
			}
		}
		
		/// <summary>
		/// Also read by the OledRole setter for OUTPUT_TEXT, so it must be set before that role is
		/// assigned to get the intended edit type.
		/// </summary>
		public bool IsInputOLED
		{
			get
			{
				return ((bool)(this.GetValue(IsInputOLEDProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(IsInputOLEDProperty)))))
				{
					this.SetValue(IsInputOLEDProperty, value);
				}
			}
		}
		
		public bool Mic48V
		{
			get
			{
				return ((bool)(this.GetValue(Mic48VProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(Mic48VProperty)))))
				{
					this.SetValue(Mic48VProperty, value);
				}
			}
		}

        /// <summary>
        /// Holds the last role assigned. The layout itself is not derived from this field; it lives
        /// in the visibility of the controls. It starts as NO_ROLE, which has no case of its own,
        /// but no layout is applied until the setter runs.
        /// </summary>
        eOledRole m_eOledRole = eOledRole.NO_ROLE;
        /// <summary>
        /// Caches the twelve display lines, indexed by eDispString values 0 to 11. It keeps lines
        /// not named in a message so that displayString can republish all twelve. Entries start
        /// null, so a DisplayLineN whose slot was never sent is set to null rather than kept at its
        /// empty default.
        /// </summary>
        string[] textarray = new string[12];
        /// <summary>
        /// A plain CLR property, so every assignment reapplies the whole layout, even when the role
        /// has not changed. Each case sets display12's focusability and edit type, the mono,
        /// stereo, gate and Lexicon groups, all five Show* flags, and the visibility of all twelve
        /// lines. Show* flags that already hold the assigned value raise no callback, so their
        /// elements keep their current visibility.
        /// </summary>
        public eOledRole OledRole
        {
            get { return this.m_eOledRole; }
            set
            {
                this.m_eOledRole = value;
                switch (value)
                {
                    case eOledRole.OUTPUT:
                        {
                            this.display12.Focusable = true;
                            this.display12.EditType = EEditType.Name;

                            this.g_Mono.Visibility = Visibility.Hidden;
                            this.g_Stereo.Visibility = Visibility.Hidden;
                            this.g_Gate.Visibility = Visibility.Hidden;

                            this.Mid_Texts_and_LEX.Visibility = Visibility.Hidden;
                            this.LEX.Visibility = Visibility.Hidden;
                            this.LEX_border.Visibility = Visibility.Hidden;

                            this.ShowInputIcons = false;
                            this.ShowLevelMeter = false;
                            this.ShowGateStatus = false;
                            this.ShowCompMeter = true;
                            this.ShowVcas = false;

                            this.display1.Visibility  = Visibility.Visible;
                            this.display2.Visibility  = Visibility.Visible;
                            this.display3.Visibility  = Visibility.Visible;
                            this.display4.Visibility  = Visibility.Visible;
                            this.display5.Visibility  = Visibility.Visible;
                            this.display6.Visibility  = Visibility.Hidden;
                            this.display7.Visibility  = Visibility.Visible;
                            this.display8.Visibility  = Visibility.Visible;
                            this.display9.Visibility  = Visibility.Visible;
                            this.display10.Visibility = Visibility.Visible;
                            this.display11.Visibility = Visibility.Visible;
                            this.display12.Visibility = Visibility.Visible;
                            break;
                        }
                        // A text-only output: the name line cannot take focus. Its edit type is
                        // Name when IsInputOLED is true and OutputDisplayName otherwise. Line
                        // visibility matches OUTPUT, but no meter group is shown.
                        case eOledRole.OUTPUT_TEXT:
                        {
                            this.display12.Focusable = false;
                            this.display12.EditType = (this.IsInputOLED ? EEditType.Name : EEditType.OutputDisplayName);

                            this.g_Mono.Visibility = Visibility.Hidden;
                            this.g_Stereo.Visibility = Visibility.Hidden;
                            this.g_Gate.Visibility = Visibility.Hidden;

                            this.Mid_Texts_and_LEX.Visibility = Visibility.Hidden;
                            this.LEX.Visibility = Visibility.Hidden;
                            this.LEX_border.Visibility = Visibility.Hidden;

                            this.ShowInputIcons = false;
                            this.ShowLevelMeter = false;
                            this.ShowGateStatus = false;
                            this.ShowCompMeter = false;
                            this.ShowVcas = false;

                            this.display1.Visibility = Visibility.Visible;
                            this.display2.Visibility = Visibility.Visible;
                            this.display3.Visibility = Visibility.Visible;
                            this.display4.Visibility = Visibility.Visible;
                            this.display5.Visibility = Visibility.Visible;
                            this.display6.Visibility = Visibility.Hidden;
                            this.display7.Visibility = Visibility.Visible;
                            this.display8.Visibility = Visibility.Visible;
                            this.display9.Visibility = Visibility.Visible;
                            this.display10.Visibility = Visibility.Visible;
                            this.display11.Visibility = Visibility.Visible;
                            this.display12.Visibility = Visibility.Visible;
                            break;
                        }
                    case eOledRole.MONO_INPUT_LEFT:
                    case eOledRole.MONO_INPUT_RIGHT:
                    case eOledRole.MONO_LINKED_INPUT_LEFT:
                    case eOledRole.MONO_LINKED_INPUT_RIGHT:
                        {
                            this.display12.Focusable = true;
                            this.display12.EditType = EEditType.Name;

                            this.g_Mono.Visibility = Visibility.Visible;
                            this.g_Stereo.Visibility = Visibility.Hidden;
                            this.g_Gate.Visibility = Visibility.Visible;

                            this.Mid_Texts_and_LEX.Visibility = Visibility.Hidden;
                            this.LEX.Visibility = Visibility.Hidden;
                            this.LEX_border.Visibility = Visibility.Hidden;

                            this.ShowInputIcons = true;
                            this.ShowLevelMeter = true;
                            this.ShowGateStatus = true;
                            this.ShowCompMeter = true;
                            this.ShowVcas = true;

                            this.display1.Visibility = Visibility.Visible;
                            this.display2.Visibility = Visibility.Visible;
                            this.display3.Visibility = Visibility.Visible;
                            this.display4.Visibility = Visibility.Hidden;
                            this.display5.Visibility = Visibility.Visible;
                            this.display6.Visibility = Visibility.Hidden;
                            this.display7.Visibility = Visibility.Visible;
                            this.display8.Visibility = Visibility.Visible;
                            this.display9.Visibility = Visibility.Visible;
                            this.display10.Visibility = Visibility.Visible;
                            this.display11.Visibility = Visibility.Hidden;
                            this.display12.Visibility = Visibility.Visible;
                            break;
                        }
                    // Both stereo variants use the mono layout, except that g_Stereo is shown in
                    // place of g_Mono.
                    case eOledRole.STEREO_INPUT_LEFT:
                    case eOledRole.STEREO_INPUT_RIGHT:
                        {
                            this.display12.Focusable = true;
                            this.display12.EditType = EEditType.Name;

                            this.g_Mono.Visibility = Visibility.Hidden;
                            this.g_Stereo.Visibility = Visibility.Visible;
                            this.g_Gate.Visibility = Visibility.Visible;

                            this.Mid_Texts_and_LEX.Visibility = Visibility.Hidden;
                            this.LEX.Visibility = Visibility.Hidden;
                            this.LEX_border.Visibility = Visibility.Hidden;

                            this.ShowInputIcons = true;
                            this.ShowLevelMeter = true;
                            this.ShowGateStatus = true;
                            this.ShowCompMeter = true;
                            this.ShowVcas = true;

                            this.display1.Visibility = Visibility.Visible;
                            this.display2.Visibility = Visibility.Visible;
                            this.display3.Visibility = Visibility.Visible;
                            this.display4.Visibility = Visibility.Hidden;
                            this.display5.Visibility = Visibility.Visible;
                            this.display6.Visibility = Visibility.Hidden;
                            this.display7.Visibility = Visibility.Visible;
                            this.display8.Visibility = Visibility.Visible;
                            this.display9.Visibility = Visibility.Visible;
                            this.display10.Visibility = Visibility.Visible;
                            this.display11.Visibility = Visibility.Hidden;
                            this.display12.Visibility = Visibility.Visible;
                            break;
                        }
                    case eOledRole.LEXICON_MID:
                        {
                            this.display12.Focusable = false;
                            this.display12.EditType = EEditType.ReadOnly;

                            this.g_Mono.Visibility = Visibility.Hidden;
                            this.g_Stereo.Visibility = Visibility.Hidden;
                            this.g_Gate.Visibility = Visibility.Hidden;

                            this.Mid_Texts_and_LEX.Visibility = Visibility.Hidden;
                            this.LEX.Visibility = Visibility.Hidden;
                            this.LEX_border.Visibility = Visibility.Hidden;

                            this.ShowInputIcons = false;
                            this.ShowLevelMeter = false;
                            this.ShowGateStatus = false;
                            this.ShowCompMeter = false;
                            this.ShowVcas = false;

                            this.display1.Visibility = Visibility.Visible;
                            this.display2.Visibility = Visibility.Visible;
                            this.display3.Visibility = Visibility.Hidden;
                            this.display4.Visibility = Visibility.Hidden;
                            this.display5.Visibility = Visibility.Visible;
                            this.display6.Visibility = Visibility.Hidden;
                            this.display7.Visibility = Visibility.Visible;
                            this.display8.Visibility = Visibility.Visible;
                            this.display9.Visibility = Visibility.Visible;
                            this.display10.Visibility = Visibility.Visible;
                            this.display11.Visibility = Visibility.Visible;
                            this.display12.Visibility = Visibility.Visible;
                            break;
                        }
                    case eOledRole.LEXICON_NAME:
                        {
                            this.display12.Focusable = false;
                            this.display12.EditType = EEditType.ReadOnly;

                            this.g_Mono.Visibility = Visibility.Hidden;
                            this.g_Stereo.Visibility = Visibility.Hidden;
                            this.g_Gate.Visibility = Visibility.Hidden;

                            this.Mid_Texts_and_LEX.Visibility = Visibility.Visible;
                            this.g_Stereo.Visibility = Visibility.Hidden;
                            this.g_Mono.Visibility = Visibility.Hidden;

                            this.LEX.Visibility = Visibility.Visible;
                            this.LEX_border.Visibility = Visibility.Visible;

                            this.ShowInputIcons = false;
                            this.ShowLevelMeter = false;
                            this.ShowGateStatus = false;
                            this.ShowCompMeter = false;
                            this.ShowVcas = false;

                            this.display1.Visibility = Visibility.Visible;
                            this.display2.Visibility = Visibility.Visible;
                            this.display3.Visibility = Visibility.Hidden;
                            this.display4.Visibility = Visibility.Hidden;
                            this.display5.Visibility = Visibility.Visible;
                            this.display6.Visibility = Visibility.Visible;
                            this.display7.Visibility = Visibility.Visible;
                            this.display8.Visibility = Visibility.Visible;
                            this.display9.Visibility = Visibility.Visible;
                            this.display10.Visibility = Visibility.Visible;
                            this.display11.Visibility = Visibility.Visible;
                            this.display12.Visibility = Visibility.Visible;
                            break;
                        }
                    // INVALID_ROLE, NO_ROLE and any other value blank the whole strip and make the
                    // name read-only. This includes a byte from a ROLE message that matches no
                    // listed member.
                    case eOledRole.INVALID_ROLE:
                    default:
                        {
                            this.display12.Focusable = false;
                            this.display12.EditType = EEditType.ReadOnly;

                            this.g_Mono.Visibility = Visibility.Hidden;
                            this.g_Stereo.Visibility = Visibility.Hidden;
                            this.g_Gate.Visibility = Visibility.Hidden;

                            this.Mid_Texts_and_LEX.Visibility = Visibility.Hidden;
                            this.LEX.Visibility = Visibility.Hidden;
                            this.LEX_border.Visibility = Visibility.Hidden;

                            this.ShowInputIcons = false;
                            this.ShowLevelMeter = false;
                            this.ShowGateStatus = false;
                            this.ShowCompMeter = false;
                            this.ShowVcas = false;

                            this.display1.Visibility = Visibility.Hidden;
                            this.display2.Visibility = Visibility.Hidden;
                            this.display3.Visibility = Visibility.Hidden;
                            this.display4.Visibility = Visibility.Hidden;
                            this.display5.Visibility = Visibility.Hidden;
                            this.display6.Visibility = Visibility.Hidden;
                            this.display7.Visibility = Visibility.Hidden;
                            this.display8.Visibility = Visibility.Hidden;
                            this.display9.Visibility = Visibility.Hidden;
                            this.display10.Visibility = Visibility.Hidden;
                            this.display11.Visibility = Visibility.Hidden;
                            this.display12.Visibility = Visibility.Hidden;

                            break;
                        }
                }
            }
        }
		
		public bool Phase
		{
			get
			{
				return ((bool)(this.GetValue(PhaseProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(PhaseProperty)))))
				{
					this.SetValue(PhaseProperty, value);
				}
			}
		}
		
		/// <summary>
		/// The C# name differs from the registered name, so bindings in XAML refer to "BUS", while
		/// code uses SendToBus.
		/// </summary>
		public bool SendToBus
		{
			get
			{
				return ((bool)(this.GetValue(BUSProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(BUSProperty)))))
				{
					this.SetValue(BUSProperty, value);
				}
			}
		}
		
		public bool SendToINS
		{
			get
			{
				return ((bool)(this.GetValue(INSProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(INSProperty)))))
				{
					this.SetValue(INSProperty, value);
				}
			}
		}
		
		public bool SendToLCR
		{
			get
			{
				return ((bool)(this.GetValue(LCRProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(LCRProperty)))))
				{
					this.SetValue(LCRProperty, value);
				}
			}
		}
		
		/// <summary>
		/// Setting this, SendTo__C or SendToLCR recomputes the routing icons from all three values.
		/// The icons shown therefore depend on their combination, not on the flag just changed.
		/// </summary>
		public bool SendToLR_
		{
			get
			{
				return ((bool)(this.GetValue(LR_Property)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(LR_Property)))))
				{
					this.SetValue(LR_Property, value);
				}
			}
		}
		
		public bool SendTo__C
		{
			get
			{
				return ((bool)(this.GetValue(__CProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(__CProperty)))))
				{
					this.SetValue(__CProperty, value);
				}
			}
		}
		
		public bool ShowCompMeter
		{
			get
			{
				return ((bool)(this.GetValue(ShowCompMeterProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(ShowCompMeterProperty)))))
				{
					this.SetValue(ShowCompMeterProperty, value);
				}
			}
		}
		
		public bool ShowGateStatus
		{
			get
			{
				return ((bool)(this.GetValue(ShowGateStatusProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(ShowGateStatusProperty)))))
				{
					this.SetValue(ShowGateStatusProperty, value);
				}
			}
		}
		
		public bool ShowInputIcons
		{
			get
			{
				return ((bool)(this.GetValue(ShowInputIconsProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(ShowInputIconsProperty)))))
				{
					this.SetValue(ShowInputIconsProperty, value);
				}
			}
		}

		public bool ShowLevelMeter
		{
			get
			{
				return ((bool)(this.GetValue(ShowLevelMeterProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(ShowLevelMeterProperty)))))
				{
					this.SetValue(ShowLevelMeterProperty, value);
				}
			}
		}

		public bool ShowVcas
		{
			get
			{
				return ((bool)(this.GetValue(ShowVcasProperty)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(ShowVcasProperty)))))
				{
					this.SetValue(ShowVcasProperty, value);
				}
			}
		}
		
		/// <summary>
		/// Sent with the bay in every channel-name message.
		/// </summary>
		public ushort Slot { get; set; }
		
		/// <summary>
		/// There are twelve VCA flags, one per icon. Each callback fills its icon yellow when the
		/// flag is on and black when it is off.
		/// </summary>
		public bool Vca1
		{
			get
			{
				return ((bool)(this.GetValue(Vca1Property)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(Vca1Property)))))
				{
					this.SetValue(Vca1Property, value);
				}
			}
		}
		
		public bool Vca10
		{
			get
			{
				return ((bool)(this.GetValue(Vca10Property)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(Vca10Property)))))
				{
					this.SetValue(Vca10Property, value);
				}
			}
		}
		
		public bool Vca11
		{
			get
			{
				return ((bool)(this.GetValue(Vca11Property)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(Vca11Property)))))
				{
					this.SetValue(Vca11Property, value);
				}
			}
		}
		
		public bool Vca12
		{
			get
			{
				return ((bool)(this.GetValue(Vca12Property)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(Vca12Property)))))
				{
					this.SetValue(Vca12Property, value);
				}
			}
		}
		
		public bool Vca2
		{
			get
			{
				return ((bool)(this.GetValue(Vca2Property)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(Vca2Property)))))
				{
					this.SetValue(Vca2Property, value);
				}
			}
		}
		
		public bool Vca3
		{
			get
			{
				return ((bool)(this.GetValue(Vca3Property)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(Vca3Property)))))
				{
					this.SetValue(Vca3Property, value);
				}
			}
		}
		
		public bool Vca4
		{
			get
			{
				return ((bool)(this.GetValue(Vca4Property)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(Vca4Property)))))
				{
					this.SetValue(Vca4Property, value);
				}
			}
		}
		
		public bool Vca5
		{
			get
			{
				return ((bool)(this.GetValue(Vca5Property)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(Vca5Property)))))
				{
					this.SetValue(Vca5Property, value);
				}
			}
		}
		
		public bool Vca6
		{
			get
			{
				return ((bool)(this.GetValue(Vca6Property)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(Vca6Property)))))
				{
					this.SetValue(Vca6Property, value);
				}
			}
		}
		
		public bool Vca7
		{
			get
			{
				return ((bool)(this.GetValue(Vca7Property)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(Vca7Property)))))
				{
					this.SetValue(Vca7Property, value);
				}
			}
		}
		
		public bool Vca8
		{
			get
			{
				return ((bool)(this.GetValue(Vca8Property)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(Vca8Property)))))
				{
					this.SetValue(Vca8Property, value);
				}
			}
		}
		
		public bool Vca9
		{
			get
			{
				return ((bool)(this.GetValue(Vca9Property)));
			}
			set
			{
				if ((value != ((bool)(this.GetValue(Vca9Property)))))
				{
					this.SetValue(Vca9Property, value);
				}
			}
		}

		/// <summary>
		/// Decodes a packed index. The top byte selects the parameter group, the middle 16 bits
		/// select the parameter, and the low byte is not read here. The data byte is treated as an
		/// on/off flag (non-zero means on) for status and VCA groups, as an eOledRole value for
		/// ROLE, and as an eLexicon value for LEXICON_ID. Groups not listed fall through the switch
		/// and are dropped.
		/// </summary>
		public void ProcessByteExData(object sender, ByteIndexEventArgs e)
		{
			// Bits 24 to 31 hold the group. For example, index 0x02000500 shifted right by 24
			// gives group 0x02.
			eParameterGroup parameterGroup = (eParameterGroup)(e.index >> 24);
			// Bits 8 to 23 hold the parameter. For the same index, 0x02000500 & 0x00FFFF00 is
			// 0x00000500, and shifting right by 8 gives parameter 0x0005.
			ushort parameter = (ushort)((e.index & 0x00FFFF00) >> 0x8);
			switch (parameterGroup)
			{
			case eParameterGroup.CHANNEL_STATUS:
				this.processChannelStatus(parameter, e.data != 0);
				break;
			case eParameterGroup.VCA_ASSIGNMENT:
				this.processVCAAssignment(parameter, e.data != 0);
				break;
			// Display strings arrive through ProcessStringData instead, and noise-gate messages
			// have no handler here, so both groups are accepted and ignored.
			case eParameterGroup.DISPLAY_STRING:
				break;
			case eParameterGroup.NOISE_GATE:
				break;
			case eParameterGroup.ROLE:
				// Assigning OledRole reapplies the full layout even when the role has not changed.
				this.OledRole = (eOledRole)e.data;
				break;
			case eParameterGroup.LEXICON_ID:
				this.processLexID(parameter, e.data);
				break;
			}
		}
		
		/// <summary>
		/// Handles only the DISPLAY_STRING group. Bits 8 to 15 of the index name the line slot: an
		/// index whose bits 8 to 15 are 0x03 writes slot 3, which ends up in DisplayLine4. The slot
		/// must be between 0 and 11 because it indexes the twelve-entry cache.
		/// </summary>
		public void ProcessStringData(object sender, StringIndexEventArgs e)
		{
			eParameterGroup parameterGroup = (eParameterGroup)(e.index >> 24);
			switch (parameterGroup)
			{
			case eParameterGroup.DISPLAY_STRING:
				// Only 8 bits are taken for the slot, unlike the 16-bit parameter field used in
				// ProcessByteExData.
				this.displayString(e.data, (eDispString)((e.index & 0x0000FF00) >> 8));
				break;

			}
		}
		/// <summary>
		/// Not split by IsInputOLED: only Icon_BUS from the input set is painted, whatever kind of
		/// strip this is.
		/// </summary>
		private static void OnBUSChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_BUS.Foreground = ((oled.SendToBus == true) ? oled.m_brYellow : oled.m_brBlack);
		}

		/// <summary>
		/// The callbacks are static because WPF passes the owning object. obj is always an OLED,
		/// since every property is registered on this sealed type.
		/// </summary>
		private static void OnCompChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			SolidColorBrush brush = ((oled.Comp == true) ? oled.m_brYellow : oled.m_brBlack);
			// The input/output choice is made now. If IsInputOLED changes later, the other icon
			// set still shows its earlier colour.
			if (oled.IsInputOLED)
				oled.Icon_CMP.Foreground = brush;
			else
				oled.Icon_oCOMP.Foreground = brush;
		}

		private static void OnDelayChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			SolidColorBrush brush = ((oled.Delay == true) ? oled.m_brYellow : oled.m_brBlack);
			if (oled.IsInputOLED)
				oled.Icon_DLY.Foreground = brush;
			else
				oled.Icon_oDELAY.Foreground = brush;
		}

		/// <summary>
		/// The callback reads the property rather than args.NewValue. The two agree because WPF
		/// runs the callback after the new value is stored.
		/// </summary>
		private static void OnDisplayLine10Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.display10.Text = oled.DisplayLine10;
		}
		
		private static void OnDisplayLine11Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.display11.Text = oled.DisplayLine11;
		}
		
		private static void OnDisplayLine12Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.display12.Text = oled.DisplayLine12;
		}
		
		private static void OnDisplayLine1Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.display1.Text = oled.DisplayLine1;
		}
		
		private static void OnDisplayLine2Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.display2.Text = oled.DisplayLine2;
		}
		
		private static void OnDisplayLine3Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.display3.Text = oled.DisplayLine3;
		}
		
		private static void OnDisplayLine4Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.display4.Text = oled.DisplayLine4;
		}
		
		private static void OnDisplayLine5Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.display5.Text = oled.DisplayLine5;
		}
		
		private static void OnDisplayLine6Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.display6.Text = oled.DisplayLine6;
		}
		
		private static void OnDisplayLine7Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.display7.Text = oled.DisplayLine7;
		}
		
		private static void OnDisplayLine8Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.display8.Text = oled.DisplayLine8;
		}
		
		private static void OnDisplayLine9Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.display9.Text = oled.DisplayLine9;
		}
		
		private static void OnEQChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			SolidColorBrush brush = ((oled.EQ == true) ? oled.m_brYellow : oled.m_brBlack);
			if (oled.IsInputOLED)
				oled.Icon_EQ.Foreground = brush;
			else
				oled.Icon_oEQ.Foreground = brush;
		}
		
		/// <summary>
		/// Input set only; there is no output-strip counterpart for the filter icon.
		/// </summary>
		private static void OnFiltersChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_FLT.Foreground = ((oled.Filters == true) ? oled.m_brYellow : oled.m_brBlack);
        }

        /// <summary>
        /// With the gate on, Icon_GTE turns yellow, the status text and box outlines turn orange,
        /// and gateBox1 is filled orange. With the gate off, the text and outlines use a dimmer
        /// brush and gateBox1 is filled black. GateClosed is painted black in both cases.
        /// </summary>
        private static void OnGateChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args)
        {
            OLED oled = ((OLED)(obj));
            oled.Icon_GTE.Foreground = ((oled.Gate == true) ? oled.m_brYellow : oled.m_brBlack);
            // A new brush is created each time the gate turns off; only the "on" orange is shared.
            SolidColorBrush brush = oled.Gate ? oled.m_brOrange : new SolidColorBrush(Color.FromRgb(143, 70, 6));

            oled.gateStatusText.Foreground = brush;
            oled.GateClosed.Stroke = oled.m_brBlack;
            oled.GateClosed.Fill = oled.m_brBlack;
            oled.gateBox1.Fill = oled.Gate ? oled.m_brOrange : oled.m_brBlack;
            oled.gateBox2.Stroke = brush;
            oled.gateBox3.Stroke = brush;
        }
        
        private static void OnINSChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			SolidColorBrush brush = ((oled.SendToINS == true) ? oled.m_brYellow : oled.m_brBlack);
			if (oled.IsInputOLED)
				oled.Icon_INS.Foreground = brush;
			else
				oled.Icon_oINSERT.Foreground = brush;
		}
		
		/// <summary>
		/// Swaps the input groups (icons, mono and VCA) against the output group. g_Icons and
		/// g_Mono are shown here without checking ShowInputIcons or the role. Setting OledRole
		/// afterwards reapplies g_Mono, but g_Icons follows ShowInputIcons again only when that
		/// flag itself changes.
		/// </summary>
		private static void OnIsInputOLEDChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			Visibility visibility = oled.IsInputOLED ? Visibility.Visible : Visibility.Hidden;
			oled.g_Icons.Visibility = visibility;
			oled.g_Mono.Visibility = visibility;
			oled.g_VCA.Visibility = visibility;
			oled.gOutput.Visibility = oled.IsInputOLED ? Visibility.Hidden : Visibility.Visible;
		}
		
		/// <summary>
		/// LCR, LR_ and __C are combined into a single icon choice, so a change to any one of them
		/// recomputes all four icons.
		/// </summary>
		private static void OnLCRChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.DisplayRoutingIcon();
		}
		
		private static void OnLR_Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.DisplayRoutingIcon();
		}
		
		/// <summary>
		/// Input set only, painted orange when on.
		/// </summary>
		private static void OnMic48VChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_48V.Foreground = ((oled.Mic48V == true) ? oled.m_brOrange : oled.m_brBlack);
		}
		
		/// <summary>
		/// Phase shares the orange "on" colour with 48V and the gate, setting it apart from the
		/// yellow processing indicators.
		/// </summary>
		private static void OnPhaseChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			SolidColorBrush brush = ((oled.Phase == true) ? oled.m_brOrange : oled.m_brBlack);
			if (oled.IsInputOLED)
				oled.Icon_PHZ.Foreground = brush;
			else
				oled.Icon_oPHASE.Foreground = brush;
		}

		/// <summary>
		/// Only the g_Level container is toggled. Children forced Visible in the constructor appear
		/// or disappear with it.
		/// </summary>
		private static void OnShowCompMeterChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			Visibility visibility = oled.ShowCompMeter ? Visibility.Visible : Visibility.Hidden;
			oled.g_Level.Visibility = visibility;
		}

		private static void OnShowGateStatusChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			OLED oled = ((OLED)(obj));
			// The gate text and its three boxes are toggled as one unit.
			Visibility visibility = oled.ShowGateStatus ? Visibility.Visible : Visibility.Hidden;
			oled.gateStatusText.Visibility = visibility;
			oled.gateBox1.Visibility = visibility;
			oled.gateBox2.Visibility = visibility;
			oled.gateBox3.Visibility = visibility;
		}

		private static void OnShowInputIconsChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			// Both conditions must hold, but this callback re-evaluates them only when
			// ShowInputIcons changes. A later change of IsInputOLED is handled by
			// OnIsInputOLEDChanged, which does not check ShowInputIcons.
			Visibility visibility = (oled.ShowInputIcons && oled.IsInputOLED) ? Visibility.Visible : Visibility.Hidden;
			oled.g_Icons.Visibility = visibility;
		}

		private static void OnShowLevelMeterChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			// The meters and legends share one flag, so a role cannot show a meter without its
			// scale text.
			Visibility visibility = oled.ShowLevelMeter ? Visibility.Visible : Visibility.Hidden;
			oled.levelMeter1.Visibility = visibility;
			oled.levelMeterStL.Visibility = visibility;
			oled.levelMeterStR.Visibility = visibility;
			oled.textLevel1.Visibility = visibility;
			oled.textLevel2.Visibility = visibility;
			oled.textLevel3.Visibility = visibility;
			oled.textLevel4.Visibility = visibility;
			oled.textLevel5.Visibility = visibility;
			oled.textLevel6.Visibility = visibility;
			oled.textLevel7.Visibility = visibility;
			oled.textLevel8.Visibility = visibility;
			oled.textLevel9.Visibility = visibility;
			oled.textLevel10.Visibility = visibility;
			oled.textLevel11.Visibility = visibility;
			oled.textLevel12.Visibility = visibility;
		}
		
		private static void OnShowVcasChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			// Visibility is toggled here, while each icon's colour is kept by its own VcaN
			// callback. An icon shown again keeps its last fill.
			Visibility visibility = oled.ShowVcas ? Visibility.Visible : Visibility.Hidden;
			oled.Icon_Vca1.Visibility = visibility;
			oled.Icon_Vca2.Visibility = visibility;
			oled.Icon_Vca3.Visibility = visibility;
			oled.Icon_Vca4.Visibility = visibility;
			oled.Icon_Vca5.Visibility = visibility;
			oled.Icon_Vca6.Visibility = visibility;
			oled.Icon_Vca7.Visibility = visibility;
			oled.Icon_Vca8.Visibility = visibility;
			oled.Icon_Vca9.Visibility = visibility;
			oled.Icon_Vca10.Visibility = visibility;
			oled.Icon_Vca11.Visibility = visibility;
			oled.Icon_Vca12.Visibility = visibility;
		}
		
		/// <summary>
		/// The VCA icons are painted through Fill, unlike the text icons, which use Foreground.
		/// </summary>
		private static void OnVca10Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_Vca10.Fill = ((oled.Vca10 == true) ? oled.m_brYellow : oled.m_brBlack);
		}
		
		private static void OnVca11Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_Vca11.Fill = ((oled.Vca11 == true) ? oled.m_brYellow : oled.m_brBlack);
		}
		
		private static void OnVca12Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_Vca12.Fill = ((oled.Vca12 == true) ? oled.m_brYellow : oled.m_brBlack);
		}
		
		private static void OnVca1Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_Vca1.Fill = ((oled.Vca1 == true) ? oled.m_brYellow : oled.m_brBlack);
		}
		
		private static void OnVca2Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_Vca2.Fill = ((oled.Vca2 == true) ? oled.m_brYellow : oled.m_brBlack);
		}
		
		private static void OnVca3Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_Vca3.Fill = ((oled.Vca3 == true) ? oled.m_brYellow : oled.m_brBlack);
		}
		
		private static void OnVca4Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_Vca4.Fill = ((oled.Vca4 == true) ? oled.m_brYellow : oled.m_brBlack);
		}
		
		private static void OnVca5Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_Vca5.Fill = ((oled.Vca5 == true) ? oled.m_brYellow : oled.m_brBlack);
		}
		
		private static void OnVca6Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_Vca6.Fill = ((oled.Vca6 == true) ? oled.m_brYellow : oled.m_brBlack);
		}
		
		private static void OnVca7Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_Vca7.Fill = ((oled.Vca7 == true) ? oled.m_brYellow : oled.m_brBlack);
		}
		
		private static void OnVca8Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_Vca8.Fill = ((oled.Vca8 == true) ? oled.m_brYellow : oled.m_brBlack);
		}
		
		private static void OnVca9Changed(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.Icon_Vca9.Fill = ((oled.Vca9 == true) ? oled.m_brYellow : oled.m_brBlack);
		}
		
		/// <summary>
		/// Routes to the same recomputation as the LR_ and LCR callbacks.
		/// </summary>
		private static void On__CChanged(System.Windows.DependencyObject obj, System.Windows.DependencyPropertyChangedEventArgs args) {
			OLED oled = ((OLED)(obj));
			oled.DisplayRoutingIcon();
		}
		
		/// <summary>
		/// Maps the three routing flags to at most one visible mix icon. LR alone shows LR; C alone
		/// shows C; LR together with C shows LRC; LCR alone shows LCR. Every other combination,
		/// including none set or LCR together with LR or C, hides all four. For example, SendToLR_
		/// true, SendTo__C true and SendToLCR false reach the third branch, which shows only the
		/// LRC icon.
		/// </summary>
		private void DisplayRoutingIcon() {
			if (this.SendToLR_ && !this.SendTo__C && !this.SendToLCR) {
				// Each branch calls all four helpers, so icons left over from the previous
				// combination are always turned off.
				this.MixIconLREnable(true);
				this.MixIconCEnable(false);
				this.MixIconLRCEnable(false);
				this.MixIconLCREnable(false);
			}
			else if (!this.SendToLR_ && this.SendTo__C && !this.SendToLCR) {
				this.MixIconLREnable(false);
				this.MixIconCEnable(true);
				this.MixIconLRCEnable(false);
				this.MixIconLCREnable(false);
			}
			else if (this.SendToLR_ && this.SendTo__C && !this.SendToLCR) {
				this.MixIconLREnable(false);
				this.MixIconCEnable(false);
				this.MixIconLRCEnable(true);
				this.MixIconLCREnable(false);
			}
			else if (!this.SendToLR_ && !this.SendTo__C && this.SendToLCR) {
				this.MixIconLREnable(false);
				this.MixIconCEnable(false);
				this.MixIconLRCEnable(false);
				this.MixIconLCREnable(true);
			}
			else {
				// This branch covers no routing and every combination that mixes LCR with LR or C.
				this.MixIconLREnable(false);
				this.MixIconCEnable(false);
				this.MixIconLRCEnable(false);
				this.MixIconLCREnable(false);
			}
		}
		
		/// <summary>
		/// An icon that is off is both hidden and black, and one that is on is both visible and
		/// yellow. Only the variant for the current IsInputOLED is touched, so the other set keeps
		/// its last state.
		/// </summary>
		private void MixIconCEnable(bool en) {
			if (this.IsInputOLED) {
				this.Icon___C.Foreground = (en ? this.m_brYellow : this.m_brBlack);
				this.Icon___C.Visibility = en ? Visibility.Visible : Visibility.Hidden;
			}
			else
			{
				this.Icon_o__C.Foreground = (en ? this.m_brYellow : this.m_brBlack);
				this.Icon_o__C.Visibility = en ? Visibility.Visible : Visibility.Hidden;
			}
		}
		
		/// <summary>
		/// Follows the same on/off pairing as MixIconCEnable, for the LCR icon of the current set.
		/// </summary>
		private void MixIconLCREnable(bool en) {
			if (this.IsInputOLED)
			{
				this.Icon_LCR.Foreground = (en ? this.m_brYellow : this.m_brBlack);
				this.Icon_LCR.Visibility = en ? Visibility.Visible : Visibility.Hidden;
			}
			else
			{
				this.Icon_oLCR.Foreground = (en ? this.m_brYellow : this.m_brBlack);
				this.Icon_oLCR.Visibility = en ? Visibility.Visible : Visibility.Hidden;
			}
		}
		
		/// <summary>
		/// Follows the same on/off pairing as MixIconCEnable, for the LRC icon of the current set.
		/// </summary>
		private void MixIconLRCEnable(bool en) {
			if (this.IsInputOLED)
			{
				this.Icon_LRC.Foreground = (en ? this.m_brYellow : this.m_brBlack);
				this.Icon_LRC.Visibility = en ? Visibility.Visible : Visibility.Hidden;
			}
			else
			{
				this.Icon_oLRC.Foreground = (en ? this.m_brYellow : this.m_brBlack);
				this.Icon_oLRC.Visibility = en ? Visibility.Visible : Visibility.Hidden;
			}
		}
		
		/// <summary>
		/// Follows the same on/off pairing as MixIconCEnable, for the LR icon of the current set.
		/// </summary>
		private void MixIconLREnable(bool en) {
			if (this.IsInputOLED)
			{
				this.Icon_LR_.Foreground = (en ? this.m_brYellow : this.m_brBlack);
				this.Icon_LR_.Visibility = en ? Visibility.Visible : Visibility.Hidden;
			}
			else
			{
				this.Icon_oLR_.Foreground = (en ? this.m_brYellow : this.m_brBlack);
				this.Icon_oLR_.Visibility = en ? Visibility.Visible : Visibility.Hidden;
			}
		}

		/// <summary>
		/// Records display12 as the focused edit box in FormMain's static field. The
		/// LostKeyboardFocus handler is empty, so the field keeps this value after focus moves
		/// away.
		/// </summary>
		private void display12_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            FormMain.EditBoxFocused = this.display12;
		}

		private void display12_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
			
		}

		private void display12_evTabPressed(object sender, EventArgs e) {
		}

		/// <summary>
		/// Sends the edited name to the comms layer, addressed by bay and Slot. Bay maps one to one
		/// onto eBays; a Bay value outside the three listed keeps the initial LEFT_BAY. The name is
		/// sent on every text change event, not only when editing ends.
		/// </summary>
		private void display12_evTextChanged(object sender, TextValueChangedEventArgs e) {
			eBays bay = eBays.LEFT_BAY;
			switch (Bay)
			{
				case EBay.Left:
					bay = eBays.LEFT_BAY;
					break;
				case EBay.Centre:
					bay = eBays.CENTRE_BAY;
					break;
				case EBay.Right:
					bay = eBays.RIGHT_BAY;
					break;
			}

			string s = e.Text;
			// e.Text must be non-null, since its Length is read directly. Names longer than 20
			// characters are cut: a 25-character name keeps characters 0 to 19, and shorter names
			// pass through unchanged.
			if (s.Length > 20)
				s = s.Substring(0, 20);

			// The bay is sent as a ushort, using the numeric value of the eBays member.
			VirtualSiInterface.IStratComms.SendOLEDChannelName(this, new SendOLEDChannelNameEventArgs((ushort)bay, this.Slot, s));
		}
		
		/// <summary>
		/// Updates one slot of the cache, then republishes all twelve lines. Lines whose text is
		/// unchanged cost nothing, because WPF skips the callback when the value is equal. A slot
		/// outside 0 to 11 throws IndexOutOfRangeException before any line is updated.
		/// </summary>
		private void displayString(string data, eDispString disp) {
            this.textarray[(int)disp] = data;

            // Republishing every slot means a single message also pushes lines cached from earlier
            // messages that a role change may have shown or hidden since.
            this.DisplayLine1 = this.textarray[0];
            this.DisplayLine2 = this.textarray[1];
            this.DisplayLine3 = this.textarray[2];
            this.DisplayLine4 = this.textarray[3];
            this.DisplayLine5 = this.textarray[4];
            this.DisplayLine6 = this.textarray[5];
            this.DisplayLine7 = this.textarray[6];
            this.DisplayLine8 = this.textarray[7];
            this.DisplayLine9 = this.textarray[8];
            this.DisplayLine10 = this.textarray[9];
            this.DisplayLine11 = this.textarray[10];
            this.DisplayLine12 = this.textarray[11];
        }
		
		/// <summary>
		/// Each status code sets one flag. The wrappers ignore repeats, so receiving the same state
		/// twice repaints nothing. MIX_LRC and any unlisted code are dropped; the LRC icon is
		/// instead derived from MIX_LR together with MIX_C in DisplayRoutingIcon.
		/// </summary>
		private void processChannelStatus(ushort parameter, bool enabled) {
			eChannelStatus channelStatus = (eChannelStatus)parameter;
			switch (channelStatus)
			{
			case eChannelStatus.V48:
				// The Mic48V, Filters and Gate flags always paint input-set elements, whatever
				// IsInputOLED is.
				this.Mic48V = enabled;
				break;
			case eChannelStatus.PHASE:
				this.Phase = enabled;
				break;
			case eChannelStatus.DLY:
				this.Delay = enabled;
				break;
			case eChannelStatus.FLT:
				this.Filters = enabled;
				break;
			case eChannelStatus.GATE:
				this.Gate = enabled;
				break;
			case eChannelStatus.COMP:
				this.Comp = enabled;
				break;
			case eChannelStatus.EQ:
				this.EQ = enabled;
				break;
			case eChannelStatus.BUS:
				this.SendToBus = enabled;
				break;
			// The three routing flags each trigger DisplayRoutingIcon, so setting MIX_LR and then
			// MIX_C briefly shows the LR icon before settling on LRC.
			case eChannelStatus.MIX_LR:
				this.SendToLR_ = enabled;
				break;
			case eChannelStatus.MIX_C:
				this.SendTo__C = enabled;
				break;
			case eChannelStatus.MIX_LCR:
				this.SendToLCR = enabled;
				break;
			case eChannelStatus.INS:
				this.SendToINS = enabled;
				break;
			case eChannelStatus.MIX_LRC:
				break;
			}
		}

		/// <summary>
		/// Casts the data byte to eLexicon. Only values 0 to 3 are shown, as their enum member name
		/// in the LEX text; any other byte leaves the previous label in place. The label is visible
		/// only under the LEXICON_NAME role, but it is updated whatever the current role is.
		/// </summary>
		private void processLexID(ushort parameter, byte data) {
            eLexicon lexicon = (eLexicon)data;
			if ((int)lexicon >= 0 && (int)lexicon <= 3)
				this.LEX.Text = lexicon.ToString();
		}
		/// <summary>
		/// The parameter selects the VCA and the data flag gives its state. Parameter values that
		/// match none of VCA1 to VCA12 fall through the switch and are ignored.
		/// </summary>
		private void processVCAAssignment(ushort parameter, Boolean enabled) {
			eVCA vca = (eVCA)parameter;
			switch (vca)
			{
				case eVCA.VCA1:
					this.Vca1 = enabled;
					break;
				case eVCA.VCA2:
					this.Vca2 = enabled;
					break;
				case eVCA.VCA3:
					this.Vca3 = enabled;
					break;
				case eVCA.VCA4:
					this.Vca4 = enabled;
					break;
				case eVCA.VCA5:
					this.Vca5 = enabled;
					break;
				case eVCA.VCA6:
					this.Vca6 = enabled;
					break;
				case eVCA.VCA7:
					this.Vca7 = enabled;
					break;
				case eVCA.VCA8:
					this.Vca8 = enabled;
					break;
				case eVCA.VCA9:
					this.Vca9 = enabled;
					break;
				case eVCA.VCA10:
					this.Vca10 = enabled;
					break;
				case eVCA.VCA11:
					this.Vca11 = enabled;
					break;
				case eVCA.VCA12:
					this.Vca12 = enabled;
					break;
			}
		}
	}
}
