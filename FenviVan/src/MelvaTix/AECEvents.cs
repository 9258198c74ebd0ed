/*
 * Static publish-subscribe hub: a caller passes a sender and an AECEventArgs to a Fire method,
 * which synchronously invokes every handler subscribed to the matching static event. Subscriptions
 * belong to the class rather than an instance, so they last until removed, and all handlers of one
 * call share the same args object.
 */
using System;

namespace FenviVan.MelvaTix
{
	public class AECEventArgs{
		public object data;
		/// <summary>
		/// Handlers may store a result here, because the firing code still holds the same args
		/// object and can read it after the Fire call returns.
		/// </summary>
		public object returnedData;
		
		/// <summary>
		/// Stays eBeforeConstructGeometrie whenever the one-argument constructor is used.
		/// </summary>
		public eAECEventArgsDescription description = eAECEventArgsDescription.eBeforeConstructGeometrie;
		
		public AECEventArgs(Object data){this.data = data;}
		public AECEventArgs(Object data, eAECEventArgsDescription des){this.data = data; this.description = des; }
	}
	
	public class AECEvents{
		public delegate void OnLineStyleChangeEventHandler(object sender, AECEventArgs args);
		public static event OnLineStyleChangeEventHandler OnLineStyleChange;
		
		public delegate void OnSelectChangeEventHandler(object sender, AECEventArgs args);
		public static event OnSelectChangeEventHandler OnSelectChange;
		
		public delegate void OnInsertObjectEventHandler(object sender, AECEventArgs args);
		public static event OnInsertObjectEventHandler OnInsertObject;
		
		public delegate void OnPlaceCncEventHandler(object sender, AECEventArgs args);
		public static event OnPlaceCncEventHandler OnPlaceCnc;
        
        public delegate void OnCreateBoxElementEventHandler(object sender, AECEventArgs args);
        public static event OnCreateBoxElementEventHandler OnCreateBoxElement;

        public delegate void OnRafterLetteringEventHandler( object sender, AECEventArgs args );
        public static event OnRafterLetteringEventHandler OnRafterLettering;

		/// <summary>
		/// With no subscribers the event is null, so the check makes the call a no-op instead of a
		/// NullReferenceException; handlers run in subscription order, and one that throws skips
		/// the rest and passes the exception to the caller.
		/// </summary>
		public static void FireOnLineStyleChangeBaseObject(object sender, AECEventArgs args){
			if(OnLineStyleChange != null)
				OnLineStyleChange(sender, args);
		}
		
		public static void FireOnSelectChangeBaseObject(object sender, AECEventArgs args){
			if(OnSelectChange != null)
				OnSelectChange(sender, args);
		}
		
		public static void FireOnInsertBaseObject(object sender, AECEventArgs args){
			if(OnInsertObject != null)
				OnInsertObject(sender, args);
		}

		public static void FireOnPlaceCnc(object sender, AECEventArgs args){
			if(OnPlaceCnc != null)
				OnPlaceCnc(sender, args);
		}
		
		public static void FireOnCreateBoxElement(object sender, AECEventArgs args){
			if(OnCreateBoxElement != null) OnCreateBoxElement(sender, args);
		}

		public static void FireOnRafterLettering(object sender, AECEventArgs args) {
			if( OnRafterLettering != null ) OnRafterLettering( sender, args );
		}
	}
}
