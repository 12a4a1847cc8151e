using Microsoft.VisualBasic;

using Microsoft.CSharp;

using System;

using System.Collections;

using System.CodeDom;

using System.CodeDom.Compiler;

using System.IO;

using System.Reflection;












using CommonControls.ScriptEngine;



namespace CommonControls.ScriptEngine

{
	/// <summary>

	/// Runtime Expression Evaluator.

	/// </summary>

	public partial class ExpressionEngine 

	{

		/// <summary>

		/// Event handler to optionally get notifications of code being generated.

		/// </summary>

		public static event CodeOutputHandler CodeOutputEvent;



		/// <summary>

		/// Evaluates an expression based on a code snippet passed in

		/// as well as an object.

		/// </summary>

		/// <param name="code">Code to evaluate wrapped in a return value.</param>

		/// <param name="item">An object that is exposed as Item in the code snippet.</param>

		/// <param name="language">Language the code snippet is written in.</param>

		/// <returns>Result of the expression evaluation as a string</returns>

		public static string Evaluate(string code,

				                      object item,

									  CodeLanguage language)

		{

			Assembly tempAssembly;

			string CacheKey = code;

			if (AssemblyCache.ContainsKey(CacheKey))

				tempAssembly = AssemblyCache.GetAssembly(CacheKey);

			else

			{

				tempAssembly = GenerateCode(code,item,language);

				AssemblyCache.Add(tempAssembly,CacheKey);

			}



			Type compiledType = tempAssembly.GetType("ExpressionHost.Expression");



			MethodInfo anyMethod =  compiledType.GetMethod("Eval");

			

			object anyObject = Activator.CreateInstance(compiledType);			

		

			string Result =

				(string) anyMethod.Invoke(anyObject,new Object[] {item}).ToString();			

			return Result;			

		}



		/// <summary>

		/// Generates the code by wrapping the code in a

		/// dynamic class and loading it into the current AppDomain

		/// using CodeDom.

		/// </summary>

		/// <param name="Code"></param>

		/// <param name="item"></param>

		/// <param name="Language"></param>

		/// <returns></returns>

		private static Assembly GenerateCode(string Code,

			                                 object item,

											 CodeLanguage Language)

		{

			CodeTypeDeclaration ExpressionClass;

			CodeMemberMethod EvalMethod;

			string Source;

			CodeCompileUnit CompileUnit;

			CodeNamespace Namespace;

			CompilerParameters Parameters;

			ArrayList sa = new ArrayList();



			CodeDomProvider objCodeCompiler;

			CodeGeneratorOptions Options = new CodeGeneratorOptions();

			StringWriter SourceWriter;



			if (Language == CodeLanguage.VBNet)

				objCodeCompiler = new Microsoft.VisualBasic.VBCodeProvider();

			else if (Language == CodeLanguage.CSharp)

				objCodeCompiler = new Microsoft.CSharp.CSharpCodeProvider();

			else

				objCodeCompiler = null;



			if (objCodeCompiler == null)

				throw new ApplicationException("Invalid Code Provider type");



			// *** Create a new CompileUnit


			CompileUnit = new CodeCompileUnit();

			Namespace = new CodeNamespace("ExpressionHost");

			Namespace.Imports.Add(new CodeNamespaceImport("System"));

			CompileUnit.Namespaces.Add(Namespace);



			Namespace.Imports.Add(new CodeNamespaceImport("System.IO"));

			Namespace.Imports.Add(new CodeNamespaceImport("System.Reflection"));

			Namespace.Imports.Add(new CodeNamespaceImport("System.Collections"));

            Namespace.Imports.Add(new CodeNamespaceImport("CommonControls.ScriptEngine"));

			Namespace.Imports.Add(new CodeNamespaceImport("System.Text"));



			// *** Declare the class

			ExpressionClass = new CodeTypeDeclaration("Expression");

			ExpressionClass.IsClass = true;

			



			// *** Create a method of the class

			EvalMethod = new CodeMemberMethod();

			EvalMethod.Name = "Eval";

			EvalMethod.Attributes = MemberAttributes.Public;

			EvalMethod.ReturnType = new CodeTypeReference(typeof(object));

			EvalMethod.Parameters.Add(

				new CodeParameterDeclarationExpression(typeof(object),"Item"));

			EvalMethod.Statements.Add(

				new CodeSnippetExpression(Code));

			ExpressionClass.Members.Add(EvalMethod);



			ExpressionClass.Members.Add(

				CreateField("ScriptField", typeof(object), MemberAttributes.Private | MemberAttributes.Static));

			Source = (Language == CodeLanguage.VBNet) ? "Return ScriptField" : "return ScriptField;";

			ExpressionClass.Members.Add(

				CreateProperty("ScriptProperty", typeof(object), Source, "", MemberAttributes.Public | MemberAttributes.Static));

			

			Namespace.Types.Add(ExpressionClass);



			// *** Reference the loaded assemblies

			foreach (Assembly LoadedAssembly in AppDomain.CurrentDomain.GetAssemblies())

			{

				try 

				{                    

					sa.Add( LoadedAssembly.Location );

				}

				catch {}

			}



			Parameters = new CompilerParameters();

			Parameters.GenerateInMemory=false;

			Parameters.ReferencedAssemblies.Add( Assembly.GetExecutingAssembly().Location );

			foreach (string s in sa)

			{

				try 

				{

					Parameters.ReferencedAssemblies.Add( s );

				}

				catch{}

			}

			Parameters.ReferencedAssemblies.Add("System.dll");



			// inform outsiders of generated source

			if (CodeOutputEvent != null && Language == default(CodeLanguage))

			{

				Options.BlankLinesBetweenMembers=false;

				Options.IndentString = "   ";



				SourceWriter = new StringWriter();



				try

				{

					objCodeCompiler.GenerateCodeFromCompileUnit(

						CompileUnit,

						SourceWriter,

						Options);

					SourceWriter.Flush();

				}

				finally

				{

					SourceWriter.Close();				

				}



				CodeOutputEvent(Code, SourceWriter.GetStringBuilder().ToString());

			}



			CompilerResults CompilerResults = objCodeCompiler.CompileAssemblyFromDom(

				Parameters,

				CompileUnit);

			

			if (CompilerResults.Errors.Count > 0 )

			{

				string Errors = String.Empty;

				foreach (CompilerError Error in CompilerResults.Errors)

				{

					if (Errors != string.Empty) Errors += "\r\n";

					Errors += Error.Line + " - " + Error.ErrorText;

				}

				throw new ApplicationException("Code compilation failed: " + Errors  );

			}

			return CompilerResults.CompiledAssembly;

		}



        private static void AddAssemblies(ArrayList sa, Assembly LoadedAssembly)
        {
            AssemblyName[] assNames = LoadedAssembly.GetReferencedAssemblies();
            for (int i = 0; i < assNames.Length; i++)
            {
                AssemblyName assName = assNames[i];
                Assembly newAssembly = Assembly.Load(assName.FullName);
                if (sa.Contains(newAssembly.Location))
                {
                    continue;
                }
                sa.Add(newAssembly.Location);
                AddAssemblies(sa, newAssembly);  //recursive call
            }
        }

		/// <summary>
		/// Creates a compiled static field in a class.
		/// </summary>
		/// <param name="FieldName">Name of the field to create</param>
		/// <param name="FieldType">Field type</param>
		/// <param name="Attributes">Member Attributes</param>
		/// <returns>CodeMemberField instance</returns>
		private static CodeMemberField CreateField(string FieldName, 
			string FieldType, 
			MemberAttributes Attributes)
		{
			CodeMemberField oField = new CodeMemberField(FieldType,FieldName);
					
			oField.Attributes = Attributes;

			return oField;
		}

		/// <summary>
		/// Creates a compiled static field in a class.
		/// </summary>
		/// <param name="FieldName">Name of the field to create</param>
		/// <param name="FieldType">Field type</param>
		/// <param name="Attributes">Member Attributes</param>
		/// <returns>CodeMemberField instance</returns>
		private static CodeMemberField CreateField(string FieldName, 
			Type FieldType, 
			MemberAttributes Attributes)
		{
			CodeMemberField oField = new CodeMemberField(FieldType,FieldName);
					
			oField.Attributes = Attributes;

			return oField;
		}
	
		/// <summary>
		/// Creates a public property for a dynamically compiled class.
		/// </summary>
		/// <param name="PropertyName">Name of the property</param>
		/// <param name="FieldName">Name of the private member field that holds the property</param>
		/// <param name="PropertyType">Type of the property</param>
		/// <returns>CodeMemberProperty instance</returns>
		private static CodeMemberProperty CreateProperty(string PropertyName, 
			string FieldName,
			Type PropertyType)
		{
			CodeMemberProperty oProperty = new CodeMemberProperty();
			oProperty.Name = PropertyName;
			oProperty.Comments.Add(
				new CodeCommentStatement(
				String.Format("Allows setting of the {0} value",PropertyName)));
			oProperty.Attributes = MemberAttributes.Public;
			oProperty.Type = new CodeTypeReference(PropertyType);
			oProperty.HasGet=true;
			oProperty.GetStatements.Add(
				new CodeMethodReturnStatement(
				new CodeFieldReferenceExpression(
				new CodeThisReferenceExpression(), FieldName)));			
            oProperty.HasSet = true;
			oProperty.SetStatements.Add(
				new CodeAssignStatement(
				new CodeFieldReferenceExpression(
				new CodeThisReferenceExpression(), FieldName),
				new CodePropertySetValueReferenceExpression()));
			return oProperty;
		}

		/// <summary>
		/// Creates a property for a dynamically compiled class.
		/// </summary>
		/// <param name="PropertyName">Name of the property</param>
		/// <param name="PropertyType">Type of the property</param>
		/// <param name="Get">Property get code expression - make sure to include a return result.</param>
		/// <param name="Set">Property set code expression - for setting you can use 'value' or 'field'.</param>
		/// <param name="Attributes">Attributes for the property - Combined Attributes.</param>
		/// <returns>CodeMemberProperty instance</returns>
		private static CodeMemberProperty CreateProperty(string PropertyName, 
			Type PropertyType,
			string Get,
			string Set,
			MemberAttributes Attributes)
		{
			CodeMemberProperty oProperty;
			oProperty = new CodeMemberProperty();
			oProperty.Name = PropertyName;
			oProperty.Comments.Add(
				new CodeCommentStatement(
				String.Format("Allows setting of the {0} value",PropertyName)));
			oProperty.Attributes = Attributes; 
			oProperty.Type = new CodeTypeReference(PropertyType);
			oProperty.HasGet=true;
			oProperty.GetStatements.Add(
				new CodeSnippetExpression(Get));
            oProperty.HasSet = true;
			
			oProperty.SetStatements.Add(
				new CodeSnippetExpression(Set));

			return oProperty;

		}


	}
}
