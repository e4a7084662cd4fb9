/*
 * Plain data record holding an employee's id, name and department.
 */
namespace ElleLix.Visualization.GraphicEditor.PropertyEditors
{
    public class Employee
    {
        public int Id { get; set; }
        public string EmpName { get; set; }
        public string Department { get; set; }
    }
}
