/*
 * An EventMessage that carries a single forecast confidence text, which is set once through its
 * constructor.
 */
using Dormevel.Mobile.Core.BL.EventsHub; 
namespace Dormevel.Mobile.Droid.AL.ChartBuilder.PricePredict 
{ 
    public class ForecastChangedMessage : EventMessage 
    { 
        public string ForecastConfidenceText; 
        public ForecastChangedMessage(string forecastConfidenceText) 
        { 
            this.ForecastConfidenceText = forecastConfidenceText; 
        } 
    } 
}
