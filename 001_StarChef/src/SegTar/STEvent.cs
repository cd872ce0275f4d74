/*
 * Plain data holders for a tracked event, an in-app purchase event, and a user-identity event with
 * its extra details. All fields are public and unvalidated, so any combination of nulls is
 * possible.
 */
using System.Collections.Generic;

namespace SegTar
{
    public class STEvent
    {
         
        public string eventName;
        public STEventType evenType;
        public double numericValue;
        public string textValue;
        public Dictionary<string, object> attributes;
    }


    public class STEInAppEvent {
        public string 	eventName;
        public string 	productID;
        public string 	currencyCode;
        public string	productName;
        public double	productCost;
        public  int 	productQuanity;

    }
    
    public class STEUserEvent {
        public string 	gcID;
        public string 	fbID;
        public string	mongoID;
        public string 	idfa;
        public string 	idfv;
        public Dictionary<string, object> details;
    }
}
