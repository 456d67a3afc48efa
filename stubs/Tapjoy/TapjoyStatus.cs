// Stand-in for the Tapjoy plug-in: the status of a request it answers.
public enum TapjoyStatus {
	kNone = 0,
	kSuccess = 1,
	kFailure = 2
}
