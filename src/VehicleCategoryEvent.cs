using System;
using UnityEngine.Events;

/// <summary>
/// Raised by the garage when the current car category changes.
/// </summary>
[Serializable]
public class VehicleCategoryEvent : UnityEvent<VehicleCategory> { }
