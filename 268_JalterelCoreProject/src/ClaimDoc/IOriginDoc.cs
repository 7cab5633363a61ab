using System;
using Jalterel.Core.Pricelist;
namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Flood origin data on the preliminary report. Entered and Receeded are plain DateTime values,
    /// so any zone handling is up to the implementer. The Appt and Main pairs give exterior and
    /// interior figures as doubles.
    /// </summary>
    public interface IOriginDoc
    {
        /// <summary>
        /// Retrieve a value indicating when the flooding in the exterior began. 
        /// </summary>
        double ApptExterior { get; }
        /// <summary>
        /// Retrieve the approximate flooding amount for the interior.
        /// </summary>
        double ApptInterior { get; }
        /// <summary>
        /// Retrieve the cause of the flooding.
        /// </summary>
        CauseEnum Cause { get; }
        /// <summary>
        /// Retrieve a value indicating which side the belongings were stored on. 
        /// </summary>
        CharacteristicEnum Characteristics { get; }
        /// <summary>
        /// Retrieve the date one encounters the flooding.
        /// </summary>
        DateTime Entered { get; }
        /// <summary>
        /// Retrieve a value inditcating whether or not there is any flooding in one's property
        /// </summary>
        FloodingEnum Flooding { get; }
        /// <summary>
        /// Retrieve how much flooding there is in the exterior. 
        /// </summary>
        double MainExterior { get; }
        /// <summary>
        /// Retrieve the amount open to the exterior. 
        /// </summary>
        double MainInterior { get; }
        /// <summary>
        /// Retrieve the date the flooding recedes. 
        /// </summary>
        DateTime Receeded { get; }
    }
}
