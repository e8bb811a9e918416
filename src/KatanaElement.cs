/*
 * Save data for the sword slots: one presence flag per slot and the time the slots were last
 * brought up to date.
 */
using System;
using System.Collections.Generic;

public class KatanaElement
{
	public KatanaElement ()
	{
	}
	
	public List<bool> katanaExistList{ get; set;}
	
	public DateTime lastUpdateTime{ get; set;}
}
