/// <summary>
/// Fourteen particle kinds valued 0 to 13 in the listed order, from Particle_BoostStar at 0 to
/// Particle_Stars_Timer at 13; Max equals 14, so it can serve as the length of an array indexed by
/// these values.
/// </summary>
public enum ParticleType
{
	Particle_BoostStar,
	Particle_BridgeBroken,
	Particle_Fire,
	Particle_GemBlue,
	Particle_GemGreen,
	Particle_GemOrange,
	Particle_GemPurple,
	Particle_Hit,
	Particle_IceBall,
	Particle_LeavesA,
	Particle_SmokePuff,
	Particle_Stars_Green,
	Particle_Stars_Red,
	Particle_Stars_Timer,
	Max
}
