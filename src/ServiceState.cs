/*
 * Names the two states, Running and Paused, that a service can be in.
 */
namespace FlappyColors.Runtime.Enums;

public enum ServiceState { Running, Paused }
