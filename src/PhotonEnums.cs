/// <summary>
/// Defines the option enums and encryption parameter keys for the networking layer, each member
/// with an explicit number. The numbers are not always consecutive: LobbyType has no 1,
/// EncryptionMode uses 0 and 10, and CustomAuthenticationType.None is 255, the top of its byte
/// range. JoinType is internal; the rest are public.
/// </summary>
public enum AuthModeOption : int {
	Auth = 0,
	AuthOnce = 1,
	AuthOnceWss = 2,
}

public enum ConnectionState : int {
	Disconnected = 0,
	Connecting = 1,
	Connected = 2,
	Disconnecting = 3,
	InitializingApplication = 4,
}

public enum CustomAuthenticationType : byte {
	Custom = 0,
	Steam = 1,
	Facebook = 2,
	None = 255,
}

/// <summary>
/// Byte keys 0 to 2 for the mode and the two secrets in an encryption parameter set.
/// </summary>
public static class EncryptionDataParameters {
	public const byte Mode = 0;
	public const byte Secret1 = 1;
	public const byte Secret2 = 2;
}

public enum EncryptionMode : int {
	PayloadEncryption = 0,
	DatagramEncryption = 10,
}

public enum JoinMode : byte {
	Default = 0,
	CreateIfNotExists = 1,
	JoinOrRejoin = 2,
	RejoinOnly = 3,
}

internal enum JoinType : int {
	CreateRoom = 0,
	JoinRoom = 1,
	JoinRandomRoom = 2,
	JoinOrCreateRoom = 3,
}

public enum LobbyType : byte {
	Default = 0,
	SqlLobby = 2,
	AsyncRandomLobby = 3,
}

public enum MatchmakingMode : byte {
	FillRoom = 0,
	SerialMatching = 1,
	RandomMatching = 2,
}

public enum OnSerializeRigidBody : int {
	OnlyVelocity = 0,
	OnlyAngularVelocity = 1,
	All = 2,
}

public enum OnSerializeTransform : int {
	OnlyPosition = 0,
	OnlyRotation = 1,
	OnlyScale = 2,
	PositionAndRotation = 3,
	All = 4,
}

public enum OwnershipOption : int {
	Fixed = 0,
	Takeover = 1,
	Request = 2,
}

public enum PhotonLogLevel : int {
	ErrorsOnly = 0,
	Informational = 1,
	Full = 2,
}
