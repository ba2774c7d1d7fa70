/*
 * Thrown by Reader when a count, length or marker is out of range.
 */
using System;

namespace DataModel
{
	public class SerializationException:Exception
	{
		public SerializationException()
		{
			
		}
	}
}
