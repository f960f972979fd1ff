/*
 * Signal carrying star drop data and a callback for each star's value.
 */
using System;
using strange.extensions.signal.impl;

public class StarCreateSingal 
	: Signal<StarCreateData, Action<int> >
{
	public StarCreateSingal()
	{}
}
