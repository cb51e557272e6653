using System;
using UnityEngine.Events;

/// <summary>
/// Raised by the garage with the car shown or selected.
/// </summary>
[Serializable]
public class VehicleEvent : UnityEvent<_DynamicCarProperties> { }
