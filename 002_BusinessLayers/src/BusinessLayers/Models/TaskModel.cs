using System.Threading.Tasks;

namespace BusinessLayers.Models
{
    /// <summary>
    /// A running check and the id of the bookmark it checks.
    /// </summary>
    public class TaskModel
    {
        public string Id { get; set; }

        public Task Task { get; set; }
    }
}
