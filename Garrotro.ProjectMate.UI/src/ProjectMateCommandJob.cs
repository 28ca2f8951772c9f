/*
 * Routes a command event by its verb: New builds a CreateDocumentCommandJob for the command and
 * runs it with the same context and event arguments, and every other verb is ignored.
 */
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.ProjectMate.Data;
using Garrotro.ProjectMate.UI;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
    public class ProjectMateCommandJob
    {
        public ProjectMateCommandJob()
        { }

        public static void Execute(Garrotro.Adf.IContext context, CommandEventArgs e)
        {
            switch (e.Command.Verb)
            {
                case CommandVerb.New:
                    CommandJobBase createDocumentCommandJob = new CreateDocumentCommandJob(e.Command);
                    createDocumentCommandJob.InvokeExecute(context, e);
                    break;
                default:
                    break;
            }
        }
    }
}
