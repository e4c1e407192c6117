/*
 * Wraps an ActiveX control, identified by its class ID, so it can sit on a Windows Forms surface.
 * AxHost calls AttachInterfaces to load the control's ILocalVideoSource interface into ocx.
 * CreateSink and DetachSink connect and disconnect an event multicaster through a COM connection
 * point for _ILocalVideoSourceEvents. The properties and the method forward to ocx: the color and
 * font properties fall back to base values while ocx is missing, and the other members throw
 * InvalidActiveXStateException.
 */
namespace AxMidaNix {
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    [DesignTimeVisible(true)]
    [AxHost.ClsidAttribute("{3940c03b-7c4d-4a39-95a0-701e0bfc4b74}")]
    public class AxLocalVideoSource : AxHost {
        
        /// <summary>
        /// Set only in AttachInterfaces; it stays null before the control exists or when the cast
        /// fails, which makes each member below fall back or throw.
        /// </summary>
        private MidaNix.ILocalVideoSource ocx;
        
        private AxLocalVideoSourceEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Records the event connection so DetachSink can undo it; stays null if CreateSink fails.
        /// </summary>
        private ConnectionPointCookie cookie;
        
        /// <summary>
        /// The string matches the ClsidAttribute GUID, which AxHost uses to create the COM control.
        /// </summary>
        public AxLocalVideoSource() : 
                base("3940c03b-7c4d-4a39-95a0-701e0bfc4b74") {
        }
        
        /// <summary>
        /// -501, -512, -513 and -518 are the standard OLE dispatch IDs for back color, font, fore
        /// color and caption.
        /// </summary>
        [DispId(-501)]
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(true)]
        [ComAliasName("System.UInt32")]
        public override Color BackColor {
            get {
                // The control is read only when it exists and AxHost reports its properties valid;
                // otherwise the managed base value is returned, so a value set earlier still
                // shows.
                if (((ocx != null) 
                            && PropsValid())) {
                    return GetColorFromOleColor(ocx.BackColor);
                }
                return base.BackColor;
            }
            set {
                // Stored in the base first so the value survives while ocx is null; it is
                // converted to a UInt32 OLE color only when sent to the control.
                base.BackColor = value;
                if ((ocx != null)) {
                    ocx.BackColor = GetOleColorFromColor(value);
                }
            }
        }
        
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(-512)]
        [Bindable(BindableSupport.Yes)]
        [ComAliasName("stdole.IFontDisp")]
        public override Font Font {
            get {
                if (((ocx != null) 
                            && PropsValid())) {
                    return GetFontFromIFont(ocx.Font);
                }
                return base.Font;
            }
            set {
                base.Font = value;
                if ((ocx != null)) {
                    // The managed Font is converted to the OLE font object the control takes as
                    // IFontDisp.
                    ocx.Font = ((stdole.IFontDisp)(GetIFontFromFont(value)));
                }
            }
        }
        
        [DispId(-513)]
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(true)]
        [ComAliasName("System.UInt32")]
        public override Color ForeColor {
            get {
                if (((ocx != null) 
                            && PropsValid())) {
                    return GetColorFromOleColor(ocx.ForeColor);
                }
                return base.ForeColor;
            }
            set {
                base.ForeColor = value;
                if ((ocx != null)) {
                    ocx.ForeColor = GetOleColorFromColor(value);
                }
            }
        }
        
        [DispId(-518)]
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string Caption {
            get {
                // Unlike the color and font properties, Caption has no managed fallback, so use
                // before the control is attached throws.
                if ((ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("Caption", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.Caption;
            }
            set {
                if ((ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("Caption", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.Caption = value;
            }
        }
        
        [DispId(1)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string VideoSource {
            get {
                if ((ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("VideoSource", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.VideoSource;
            }
            set {
                if ((ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("VideoSource", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.VideoSource = value;
            }
        }
        
        [DispId(2)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string AvailableDirectXDevices {
            get {
                if ((ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("AvailableDirectXDevices", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.AvailableDirectXDevices;
            }
        }
        
        /// <summary>
        /// Passed by reference, so any value the control writes back reaches the caller's variable.
        /// </summary>
        public virtual void InvokePropertyDialog(ref string strSelectedVideoCaptureSource) {
            if ((ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("InvokePropertyDialog", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.InvokePropertyDialog(ref strSelectedVideoCaptureSource);
        }
        
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxLocalVideoSourceEventMulticaster(this);
                // Links the multicaster to ocx's connection point; any failure is caught and
                // leaves no event connection.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(MidaNix._ILocalVideoSourceEvents));
            }
            catch (System.Exception) {
            }
        }
        
        protected override void DetachSink() {
            try {
                // Ends the connection made in CreateSink; a failure here, including a cookie that
                // was never created, is absorbed by the catch.
                this.cookie.Disconnect();
            }
            catch (System.Exception) {
            }
        }
        
        protected override void AttachInterfaces() {
            try {
                // GetOcx returns the underlying COM object, and the cast gives the interface that
                // every forwarding member uses.
                this.ocx = ((MidaNix.ILocalVideoSource)(this.GetOcx()));
            }
            catch (System.Exception) {
            }
        }
    }
}
