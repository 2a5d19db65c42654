using System;
using System.Reflection;
using System.Threading.Tasks;

public class CommandInvoker
{
    /// <summary>
    /// A command answers to its attribute's name, or to its method's name when that is empty.
    /// </summary>
    public static string CommandName(MethodInfo method, GameCommandAttribute attribute)
    {
        return attribute.Name.IsExists() ? attribute.Name : method.Name;
    }

    // Invoke a command by its name using reflection
    public void Invoke(string commandName, params object[] args)
    {
        // Find all types in the assembly
        var allTypes = Assembly.GetExecutingAssembly().GetTypes();

        // Iterate through all types to find a method with the desired command name
        foreach (var type in allTypes)
        {
            // Find methods in the type that match the command name
            foreach (var method in type.GetMethods())
            {
                // Check if the method has the GameCommand attribute and matches the command name
                if (method.GetCustomAttribute(typeof(GameCommandAttribute)) is GameCommandAttribute attribute && CommandName(method, attribute) == commandName)
                {
                    // Get all parameters of the method
                    ParameterInfo[] parameters = method.GetParameters();

                    // Convert arguments to the correct types based on method parameters
                    object[] convertedArgs = new object[parameters.Length];
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        Type paramType = parameters[i].ParameterType;
                        convertedArgs[i] = i < args.Length ? Convert.ChangeType(args[i], paramType) : parameters[i].DefaultValue;
                    }

                    // Find the object instance of the defined type with the method
                    object instance = UnityEngine.Object.FindFirstObjectByType(type);

                    // Invoke the method with the provided arguments
                    method.Invoke(instance, convertedArgs);
                    return;
                }
            }
        }
    }

    // Invoke a command by its name using reflection asynchronously
    public async Task InvokeAsync(string commandName, params object[] args)
    {
        // Find all types in the assembly
        var allTypes = Assembly.GetExecutingAssembly().GetTypes();

        // Iterate through all types to find a method with the desired command name
        foreach (var type in allTypes)
        {
            // Find methods in the type that match the command name
            foreach (var method in type.GetMethods())
            {
                // Check if the method has the GameCommand attribute and matches the command name
                if (method.GetCustomAttribute(typeof(GameCommandAttribute)) is GameCommandAttribute attribute && CommandName(method, attribute) == commandName)
                {
                    // Get all parameters of the method
                    ParameterInfo[] parameters = method.GetParameters();

                    // Convert arguments to the correct types based on method parameters
                    object[] convertedArgs = new object[parameters.Length];
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        Type paramType = parameters[i].ParameterType;
                        convertedArgs[i] = i < args.Length ? Convert.ChangeType(args[i], paramType) : parameters[i].DefaultValue;
                    }

                    // Find the object instance of the defined type with the method
                    object instance = UnityEngine.Object.FindFirstObjectByType(type);

                    // Invoke the method with the provided arguments
                    if (typeof(Task).IsAssignableFrom(method.ReturnType))
                    {
                        // If the method is asynchronous, await its completion
                        await (Task)method.Invoke(instance, convertedArgs);
                    }
                    else
                    {
                        // If the method is synchronous, invoke it directly
                        method.Invoke(instance, convertedArgs);
                    }

                    return;
                }
            }
        }
    }
}
