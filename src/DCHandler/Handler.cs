/*
 * Callback delegate signatures taking nothing, an int, a float, or a sender with an argument.
 */
using UnityEngine;

namespace DCHandler {
	public delegate void HandlerInt( int num );	
	public delegate void HandlerFloat( float num);
	public delegate void Handler();
	public delegate void HandlerArg(object sender, object arg);
	
}
