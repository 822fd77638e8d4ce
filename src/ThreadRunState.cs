/*
 * Three run stages for a thread: not started, running, finished.
 */
namespace Services.PUBLIC
{
    public enum ThreadRunState
    {
        UnStart,
        Running,
        EndRun

    }  
    
}
