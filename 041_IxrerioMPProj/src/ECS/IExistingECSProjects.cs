namespace Ixrerio.MP.Proj.ECS
{
    /// <summary>
    /// What a look-up of a claim's existing projects found (written for this build: the tree lacks it). The
    /// answers (none, cloud estimates, projects on XA) carry their own data; nothing is called through it.
    /// </summary>
    public interface IExistingECSProjects
    {
    }
}
