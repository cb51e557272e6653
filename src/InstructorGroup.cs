using System;
using System.Collections.Generic;

/// <summary>
/// One group of instructors in InstructorData; a portrait is picked at random from the group.
/// </summary>
[Serializable]
public class InstructorGroup
{
	public List<Instructor> _Instructors = new List<Instructor>();
}
