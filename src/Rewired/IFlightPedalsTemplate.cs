namespace Rewired {
    using Rewired.Data.Mapping;

    /// <summary>
    /// Defines the interface for the FlightPedals Controller Template.
    /// </summary>
    public interface IFlightPedalsTemplate : IControllerTemplate {

        /// <summary>
        /// The <b>Left Pedal</b> Axis.
        /// </summary>
        IControllerTemplateAxis leftPedal { get; }

        /// <summary>
        /// The <b>Right Pedal</b> Axis.
        /// </summary>
        IControllerTemplateAxis rightPedal { get; }

        /// <summary>
        /// The <b>Slide</b> Axis.
        /// </summary>
        IControllerTemplateAxis slide { get; }
    }
}
