/*
 * Three request states, valued 0, 1 and 2 by declaration order.
 */
namespace HTTP {
	public enum RequestState {
		idPosition,
		nameEnabled,
		dataCount
	}
}
